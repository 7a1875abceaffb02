/*
 * CommandFinder is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class CommandFinderLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "CommandFinder";
    }
}
