/*
 * Handles startup by reading the first argument either as the app to launch or as a "--" switch;
 * of the switches, only "--registerzwcad" has an effect. With no argument, the app name comes from
 * the bundle folder three levels above the assembly. The remaining arguments go to the launcher's
 * Start.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;

namespace Brimeto.Launcher
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                string appName = e.Args.FirstOrDefault();
                if (String.IsNullOrWhiteSpace(appName))
                {
                    // Using ourselves
                    string moduleDir = Path.GetDirectoryName( Path.GetDirectoryName( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) ) );
                    appName = Path.GetFileNameWithoutExtension( moduleDir );
                }
                if (!String.IsNullOrWhiteSpace(appName) && appName.StartsWith("--"))
                {
                    if (appName == "--registerzwcad") AbstractCADAppLauncher.RegisterZwCAD(e);
                }
                else if (!String.IsNullOrWhiteSpace(appName))
                {
                    AbstractAppLauncher launcher = AbstractAppLauncher
                        .GetAppLauncher(appName);

                    if (launcher != null)
                    {
                        launcher.Start(e.Args.Skip<string>(1).ToArray<string>());
                    }
                }
            }
            catch
            {
            }

            // Every path reaches this line because all exceptions above are swallowed, so the
            // process always exits after a single launch attempt.
            base.Shutdown();
        }
    }
}
