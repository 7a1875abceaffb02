/*
 * Internal is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class InternalLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "Internal";
    }
}
