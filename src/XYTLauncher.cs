/*
 * XYT tries AutoCAD first and falls back to ZwCAD when no AutoCAD install is found.
 */
namespace Brimeto.Launcher
{
    internal class XYTLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "XYT";
        internal override bool SupportsAutoCAD => true;
        internal override bool SupportsZwCAD => true;
    }
}
