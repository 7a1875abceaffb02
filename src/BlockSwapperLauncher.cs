/*
 * BlockSwapper starts in plain AutoCAD, and ZwCAD is never tried.
 */
namespace Brimeto.Launcher
{
    internal class BlockSwapperLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "BlockSwapper";
        internal override bool SupportsAutoCAD => true;
    }
}
