/*
 * Holds the full path of a found Revit.exe.
 */
namespace OwnACCL
{
    internal class RevitInstallation
    {
        internal string RevitExe { get; set; }
    }
}
