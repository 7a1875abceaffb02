/*
 * DWGrid starts in plain AutoCAD, and ZwCAD is never tried.
 */
namespace Brimeto.Launcher
{
    internal class DWGridLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "DWGrid";
        internal override bool SupportsAutoCAD => true;
    }
}
