/*
 * DynaOne is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class DynaOneLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "DynaOne";
    }
}
