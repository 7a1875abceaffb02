/*
 * Sheeets is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class SheeetsLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "Sheeets";
    }
}
