/*
 * SectionCreator is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class SectionCreatorLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "SectionCreator";
    }
}
