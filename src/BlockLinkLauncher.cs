/*
 * BlockLink is launched only through ZwCAD, since AutoCAD support stays off.
 */
namespace Brimeto.Launcher
{
    internal class BlockLinkLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "BlockLink";
        internal override bool SupportsZwCAD => true;
    }
}
