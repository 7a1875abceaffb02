/*
 * CDC_Prefab is matched by name and starts through Revit's launch path.
 */
namespace Brimeto.Launcher
{
    internal class CDC_PrefabLauncher : AbstractRevitAppLauncher
    {
        internal override string AppName => "CDC_Prefab";
    }
}
