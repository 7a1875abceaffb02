/*
 * OverRide is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class OverRideLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "OverRide";
    }
}
