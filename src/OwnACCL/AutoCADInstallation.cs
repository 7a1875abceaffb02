namespace OwnACCL
{
    /// <summary>
    /// Holds the acad.exe path of one found AutoCAD installation.
    /// </summary>
    internal class AutoCADInstallation
    {
        internal string AcadExe { get; set; }

        internal static class Variants
        {
            // acad.exe /Product C3D starts Civil 3D
            internal const string Civil3D = "C3D";
        }
    }
}
