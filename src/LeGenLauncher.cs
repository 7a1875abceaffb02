/*
 * LeGen is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class LeGenLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "LeGen";
    }
}
