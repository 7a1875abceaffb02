/*
 * PSED starts in the Civil 3D variant of AutoCAD, and ZwCAD isn't tried.
 */
namespace Brimeto.Launcher
{
    internal class PSEDLauncher : AbstractCivil3DAppLauncher
    {
        internal override string AppName => "PSED";
        internal override bool SupportsAutoCAD => true;
    }
}
