/*
 * Holmes is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class HolmesLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "Holmes";
    }
}
