/*
 * This launcher is matched by the name "3DMeasure", not by its class name, and starts through
 * Revit.
 */
namespace Brimeto.Launcher
{
    internal class _3DMeasureLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "3DMeasure";
    }
}
