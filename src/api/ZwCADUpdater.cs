/*
 * Lists the ZwCAD versions found in the current user's registry and registers managed plugin DLLs
 * with them. The version list is read once and cached. RegisterZwCADCommands walks a JSON app
 * description and calls RegisterZwCADCommand for each plugin, which writes an Applications entry
 * only for versions whose DLL exists in the bundle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Utils;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace Brimeto.AuthAPI
{
	internal class ZwCADUpdater
	{
		static List<Tuple<string, string, string>> _ZwCADVersions = null;

		/// <summary>
		/// Each tuple is (version subkey, platform subkey, registry path), e.g. "V", "P",
		/// "Software/ZWSOFT/ZWCAD/V/P". The list is empty when the ZWCAD key is absent.
		/// </summary>
		internal static List<Tuple<string, string, string>> GetZwCADVersions()
		{
			List<Tuple<string, string, string>> versions = new();

			string hkPath = "Software/ZWSOFT/ZWCAD";

			RegistryKey hkZwCAD = RegistryHelper.GetRegistryKey(hkPath);
			if (hkZwCAD != null)
			{
				string[] verList = hkZwCAD.GetSubKeyNames();
				foreach(string ver in verList)
				{
					RegistryKey verKey = hkZwCAD.OpenSubKey(ver);
					if (verKey == null) continue;
					string[] platform = verKey.GetSubKeyNames();
					foreach(string plat in platform)
					{
						RegistryKey platKey = verKey.OpenSubKey(plat);
						if (platKey == null) continue;
						Tuple<string, string, string> zwver = new Tuple<string, string, string>(ver, plat, $"{hkPath}/{ver}/{plat}");
						versions.Add(zwver);
					}
				}
			}

			return versions;
		}

		/// <summary>
		/// The list is filled on first read and kept for the life of the process, so versions
		/// installed later aren't seen.
		/// </summary>
		internal static List<Tuple<string, string, string>> ZwCADVersions
		{
			get
			{
                if (_ZwCADVersions == null) _ZwCADVersions = GetZwCADVersions();
				return _ZwCADVersions;
			}
		}

        /// <summary>
        /// The description comes from full_name, or stays empty without it. Entries of
        /// zwcad_plugins that aren't objects, or that lack name or dll, are skipped.
        /// </summary>
        internal static void RegisterZwCADCommands(JObject jsonApp, string bundleDir)
        {
			string appDesc = "";
			if (jsonApp.ContainsKey("full_name"))
				appDesc = (string)jsonApp["full_name"];

            foreach (JToken zwplugin in (JArray)jsonApp["zwcad_plugins"])
            {
                var zwpjo = zwplugin as JObject;
                if (zwpjo == null) continue;
                if (new string[] { "name", "dll" }.Any(x => !zwpjo.ContainsKey(x))) continue;
                string name = (string)zwpjo["name"];
                string dll = (string)zwpjo["dll"];
				RegisterZwCADCommand(bundleDir, name, dll, appDesc);
            }
        }

        /// <summary>
        /// For version V the DLL must exist at bundleDir/Contents/Windows/zwcadV/dll. Each matching
        /// version gets its Applications/name key created or reused, with load settings and the DLL
        /// path written. That is the key GetCompatibleZwCAD later searches.
        /// </summary>
        internal static void RegisterZwCADCommand(string bundleDir, string name, string dll, string description)
        {
            foreach (Tuple<string, string, string> zw in ZwCADVersions)
            {
                string zw_platdir = $"zwcad{zw.Item1}";
                string zw_dll = Path.Combine(new string[] { bundleDir, "Contents", "Windows", zw_platdir, dll });

                if (!File.Exists(zw_dll)) continue;

                string zw_appreg = $"{zw.Item3}/Applications/{name}";
                var hk = RegistryHelper.GetRegistryKey(zw_appreg, true);
                hk.SetValue("LOADCTRLS", 2, RegistryValueKind.DWord);
                hk.SetValue("MANAGED", 1, RegistryValueKind.DWord);
                hk.SetValue("LOADER", zw_dll, RegistryValueKind.String);

                // An existing DESCRIPTION, in any letter case, is kept rather than overwritten.
                if (!String.IsNullOrWhiteSpace(description) && !hk.GetValueNames().Select(n => n.ToUpperInvariant()).Contains("DESCRIPTION"))
                    hk.SetValue("DESCRIPTION", description, RegistryValueKind.String);
            }
        }
	}
}
