/*
 * Lists four application kinds: Windows, CAD, Revit and Excel templates.
 */
namespace Brimeto.Launcher
{
    internal enum AppType
    {
        Windows,
        CAD,
        Revit,
        ExcelTemplate
    }
}
