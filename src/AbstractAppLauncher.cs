/*
 * Picks a launcher class by application name and starts the host program that runs the app: a CAD
 * program, Revit, or Excel through a template. GetAppLauncher scans this assembly for concrete
 * subclasses, creates each one and compares its AppName. The chosen launcher's Start finds an
 * installation and passes the executable to StartWithExe, which adds a run switch naming the app.
 * CAD launchers try AutoCAD first and ZwCAD second, registering the bundle's plugin with ZwCAD
 * before they look it up. Excel template launchers bypass StartWithExe and open the template file
 * through the shell.
 */
using Brimeto.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Process = System.Diagnostics.Process;

namespace Brimeto.Launcher
{
    internal abstract class AbstractAppLauncher
    {
        protected AbstractAppLauncher()
        {
        }

        /// <summary>
        /// The base version launches nothing and returns false, so a subclass that doesn't override
        /// Start reports failure.
        /// </summary>
        internal virtual bool Start(string[] args = null)
        {
            return false;
        }
        /// <summary>
        /// Joins the arguments with single spaces, adds no quoting, and starts exe without the
        /// shell. Example: for PlotMan, ["/Product","ACAD","--","a"] becomes "/Product ACAD -- a
        /// /NORRALINRun:PlotMan". A blank exe returns false. Once Process.Start is called the
        /// method returns true, and any exception from Process.Start reaches the caller.
        /// </summary>
        internal bool StartWithExe(string exe, IEnumerable<string> args = null)
        {
            if (!String.IsNullOrWhiteSpace(exe))
            {
                List<string> argv = new List<string>();
                if (args != null && args.Count() > 0)
                {
                    argv.AddRange(args);
                }
                // Puts the run switch after a "--" separator, adding one only when the caller's
                // arguments lack it so it is never doubled.
                if (!argv.Contains("--")) argv.Add("--");
                argv.Add($"/NORRALINRun:{AppName}");
                var pinfo = new ProcessStartInfo(exe, String.Join(" ", argv)) { UseShellExecute = false };
                Console.WriteLine($"Running: {exe} {pinfo.Arguments}");
                Process.Start( pinfo );
			    return true;
            }
            else
                return false;
        }

        internal abstract string AppName { get; }

        internal abstract AppType AppType { get; }

        /// <summary>
        /// Returns a new instance of the first concrete subclass whose AppName matches, or null for
        /// a blank name or no match. The name is cut at its first '-' and every "NORRALIN" is
        /// removed before a case-insensitive compare: "NORRALINPlotMan-x" becomes "plotman" and
        /// picks PlotManLauncher.
        /// </summary>
        internal static AbstractAppLauncher GetAppLauncher(string appName)
        {
            if (String.IsNullOrWhiteSpace(appName)) return null;

            // Entries can be null after a partial load failure, hence the null check.
            IEnumerable<Type> types = GetTypes(Assembly.GetExecutingAssembly())
                .Where(t => t != null
                    && !t.IsAbstract
                    && typeof(AbstractAppLauncher).IsAssignableFrom(t));

            foreach(Type t in types)
            {
                AbstractAppLauncher launcher = Activator.CreateInstance(t) as AbstractAppLauncher;
                if (
                    launcher.AppName.ToLower() == appName.Split('-').First().Replace("NORRALIN", "").ToLower()
                )
                {
                    return launcher;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to the exception's Types array when some types fail to load; entries for
        /// those failed types are null.
        /// </summary>
        internal static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            Type[] types;

            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }

            return types;
        }

    }

    internal abstract class AbstractWindowsAppLauncher : AbstractAppLauncher
    {
        protected AbstractWindowsAppLauncher() : base()
        {
        }

        internal override AppType AppType { get => AppType.Windows; }
    }

    /// <summary>
    /// Subclasses opt into AutoCAD or ZwCAD through the Supports flags, and AutoCAD is always tried
    /// first.
    /// </summary>
    internal abstract class AbstractCADAppLauncher : AbstractAppLauncher
    {
        protected AbstractCADAppLauncher() : base()
        {
        }

        internal override AppType AppType { get => AppType.CAD; }

        /// <summary>
        /// An empty value makes Start pass "ACAD" as the product.
        /// </summary>
        internal virtual string AcadVariant { get => ""; }
        internal virtual bool SupportsAutoCAD { get => false; }
        internal virtual bool SupportsZwCAD { get => false; }

        /// <summary>
        /// Caller arguments follow a leading "--". When AutoCAD support is on, "/Product" and the
        /// variant go to the front, e.g. ["/Product","ACAD","--","a"], and the result of
        /// AutoCADFinder.GetLatest is started if there is one. Otherwise ZwCAD is tried if
        /// supported. False means nothing was started.
        /// </summary>
        internal override bool Start(string[] args = null)
        {
            List<string> argv = new List<string>();
            if (args is not null && args.Length > 0)
            {
                argv.Add("--");
                argv.AddRange(args);
            }
            if (SupportsAutoCAD)
            {
                // PROFILE cannot be set without setting PRODUCT with /p or /product - might as well set NORRALIN variant if supported
                var ai = OwnACCL.AutoCADFinder.GetLatest(AcadVariant);
                argv.InsertRange(0, new string[] { "/Product", String.IsNullOrWhiteSpace(AcadVariant) ? "ACAD" : AcadVariant });
                if (ai != null)
                    return StartWithExe(ai?.AcadExe, argv);
            }
            if (SupportsZwCAD)
            {
                // Registration runs before the lookup because GetCompatibleZwCAD only finds
                // versions whose Applications key lists AppName.
                RegisterZwCAD(null);
                string ver = GetCompatibleZwCAD();
                if (ver is not null)
                {
                    string zpath = GetZwCADPath(ver);
                    if (zpath is not null)
                    {
                        string zcadexe = Path.Combine(zpath, "zwcad.exe");
                        if (File.Exists(zcadexe))
                        {
                            return StartWithExe(zcadexe, argv);
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Scans the current user's ZwCAD version keys, sorted descending as strings, and each
        /// version's platform subkeys. Returns the first "version/platform" whose Applications key
        /// holds AppName in any letter case, or null if none does.
        /// </summary>
        internal string GetCompatibleZwCAD()
        {
            var hk = RegistryHelper.GetRegistryKey("Software/ZwSoft/ZwCAD");
            if (hk is not null)
            {
                IEnumerable<string> evs = hk.GetSubKeyNames().OrderByDescending(n => n);
                foreach(string edir in evs)
                {
                    var phk = hk.OpenSubKey(edir);
                    if (phk is null) continue;
                    foreach(string pdir in phk.GetSubKeyNames())
                    {
                        var pdk = phk.OpenSubKey(pdir);
                        if (pdk is null) continue;
                        var apk = pdk.OpenSubKey("Applications");
                        if (apk is null) continue;
                        if (apk.GetSubKeyNames().Select(n => n.ToUpperInvariant()).Contains(AppName.ToUpperInvariant()))
                        {
                            return edir + '/' + pdir;
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Reads Location from the HKLM key for a "version/platform" pair, with slashes turned into
        /// backslashes. Returns null when the key or value is missing or not a string.
        /// </summary>
        internal string GetZwCADPath(string verlang)
        {
            var hk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey($"Software/ZwSoft/ZwCAD/{verlang}".Replace('/', '\\'));
            if (hk is null) return null;

            return hk.GetValue("Location", null) as string;
        }

        /// <summary>
        /// Takes the directory three levels above this assembly as the bundle, its name as the
        /// product and product + ".dll" as the plugin: B.bundle/Contents/Windows/L.exe gives
        /// B.bundle, "B" and "B.dll". If that throws, e.Args[1] to e.Args[3] are used instead,
        /// which needs at least four arguments. Nothing is registered unless all three values are
        /// non-blank.
        /// </summary>
        internal static void RegisterZwCAD(StartupEventArgs e)
        {
            string moduleDir = null, productName = null, dll = null;
            try
            {
                moduleDir = Path.GetDirectoryName( Path.GetDirectoryName( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) ) );
                productName = Path.GetFileNameWithoutExtension( moduleDir );
                dll = productName + ".dll";
            }
            catch
            {
                if (e is not null && e.Args.Count() > 3)
                {
                    moduleDir = e.Args[1];
                    productName = e.Args[2];
                    dll = e.Args[3];
                }
            }
            if (!String.IsNullOrWhiteSpace(moduleDir) && !String.IsNullOrWhiteSpace(productName) && !String.IsNullOrWhiteSpace(dll))
                AuthAPI.ZwCADUpdater.RegisterZwCADCommand(moduleDir, productName, dll, "");
        }
    }
    /// <summary>
    /// Starts the result of RevitFinder.GetLatest with the caller's arguments. When that result is
    /// null the exe is null and StartWithExe returns false.
    /// </summary>
    internal abstract class AbstractRevitAppLauncher : AbstractAppLauncher
    {
        protected AbstractRevitAppLauncher() : base()
        {
        }

        internal override AppType AppType { get => AppType.Revit; }

        internal override bool Start(string[] args = null)
        {
            var ri = OwnACCL.RevitFinder.GetLatest();
            return StartWithExe(ri?.RevitExe, args);
        }
    }
    internal abstract class AbstractCivil3DAppLauncher : AbstractCADAppLauncher
    {
        protected AbstractCivil3DAppLauncher() : base()
        {
        }

        internal override string AcadVariant { get => OwnACCL.AutoCADInstallation.Variants.Civil3D; }
    }

    internal abstract class AbstractExcelTemplateAppLauncher : AbstractAppLauncher
    {
        protected AbstractExcelTemplateAppLauncher() : base()
        {
        }

        internal override AppType AppType { get => AppType.ExcelTemplate; }

        internal abstract string TemplateName { get; }

        /// <summary>
        /// Ignores args. Opens the first existing TemplateName across the Office template folders
        /// through the shell, so the program associated with the file opens it. Returns false when
        /// no folder holds the template.
        /// </summary>
        internal override bool Start(string[] args = null)
        {
            foreach (var office_tpldir in AuthAPI.OfficeUpdater.GetOfficeTemplateLocations())
            {
                string tplpath = Path.Combine(office_tpldir, TemplateName);
                if (File.Exists(tplpath))
                {
                    var pinfo = new ProcessStartInfo(tplpath) { UseShellExecute = true };
                    Process.Start(pinfo);
                    return true;
                }
            }
            return false;
        }
    }
}
