/*
 * Launches AttMan by opening attman.xltx from an Office template folder.
 */
namespace Brimeto.Launcher
{
    internal class AttManLauncher : AbstractExcelTemplateAppLauncher
    {
        internal override string AppName => "AttMan";

        internal override string TemplateName => "attman.xltx";
    }
}
