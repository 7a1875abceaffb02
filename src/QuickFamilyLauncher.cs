/*
 * QuickFamily is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class QuickFamilyLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "QuickFamily";
    }
}
