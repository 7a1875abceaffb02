/*
 * RefMan tries AutoCAD first and falls back to ZwCAD when no AutoCAD install is found.
 */
namespace Brimeto.Launcher
{
    internal class RefManLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "RefMan";
        internal override bool SupportsAutoCAD => true;
        internal override bool SupportsZwCAD => true;
    }
}
