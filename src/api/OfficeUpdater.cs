/*
 * Finds the Excel personal-template folder of each Office version in the current user's registry,
 * optionally writing defaults, and downloads remote templates into each of those folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Utils;

namespace Brimeto.AuthAPI
{
    public class OfficeUpdater
    {
		/// <summary>
		/// Returns distinct folders, one per version key whose name parses as a number. Each folder
		/// is PersonalTemplates if that value is set, otherwise AppData/Microsoft/Custom Templates.
		/// With configure, the Options key, the value and the folder are created; without it, a
		/// version lacking the Options key is skipped. allowNetworkLocations sets
		/// AllowNetworkLocations to 1, and a version whose Trusted Locations key can't be opened is
		/// skipped entirely.
		/// </summary>
		public static IEnumerable<string> GetOfficeTemplateLocations(bool configure = false, bool allowNetworkLocations = false)
		{
			HashSet<string> retval = new HashSet<string>();
			const string office_key = "Software/Microsoft/Office";
			const string oldnet_setting = "{0}/{1}/Excel/Security/Trusted Locations";
			const string tpls_setting = "{0}/{1}/Excel/Options";

			using (var hk = RegistryHelper.GetRegistryKey(office_key))
				foreach (string version in hk.GetSubKeyNames())
				{
					try
					{ double.Parse(version); }
					catch
					{ continue; }


					if (allowNetworkLocations)
					{
						using (var hk2 = RegistryHelper.GetRegistryKey(String.Format(oldnet_setting, office_key, version), true))
						{
							if (hk2 == null)
								continue;
							hk2.SetValue("AllowNetworkLocations", 1, Microsoft.Win32.RegistryValueKind.DWord);
						}
					}

					using (var hk3 = RegistryHelper.GetRegistryKey(String.Format(tpls_setting, office_key, version), configure))
					{
						if (hk3 == null)
							continue;
						string tpls_dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Custom Templates");
						if (hk3.GetValueNames().Contains("PersonalTemplates"))
							tpls_dir = (string)hk3.GetValue("PersonalTemplates");
						else if (configure)
							hk3.SetValue("PersonalTemplates", tpls_dir);

						if (configure && !Directory.Exists(tpls_dir))
							Directory.CreateDirectory(tpls_dir);
						retval.Add(tpls_dir);
					}
				}

			return retval;
		}

		/// <summary>
		/// Saves the file under the URI's last path segment into each folder in turn, after
		/// creating folders and enabling network locations.
		/// </summary>
		public static async Task InstallRemoteOfficeTemplate(string templateUri)
		{
			var wc = new WebClient();
			var uri = new Uri(templateUri);
			string filename = uri.Segments.Last();
			foreach (var tpls in GetOfficeTemplateLocations(configure: true, allowNetworkLocations: true))
			{
				await wc.DownloadFileTaskAsync(templateUri, Path.Combine(tpls, filename));
			}
		}
	}
}
