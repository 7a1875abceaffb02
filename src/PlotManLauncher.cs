/*
 * PlotMan starts in plain AutoCAD, and ZwCAD is never tried.
 */
namespace Brimeto.Launcher
{
    internal class PlotManLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "PlotMan";
        internal override bool SupportsAutoCAD => true;
    }
}
