/*
 * Codify starts in plain AutoCAD, and ZwCAD is never tried.
 */
namespace Brimeto.Launcher
{
    internal class CodifyLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "Codify";
        internal override bool SupportsAutoCAD => true;
    }
}
