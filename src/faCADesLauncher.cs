namespace Brimeto.Launcher
{
    internal class faCADesLauncher : AbstractCADAppLauncher
    {
        internal override string AppName => "faCADes";
        internal override bool SupportsAutoCAD => true;
        internal override bool SupportsZwCAD => true;
    }
}
