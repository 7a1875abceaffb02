/*
 * Opens slash-separated registry paths one segment at a time and wraps per-product settings under
 * HKCU Software/Brimeto/product. A setting path's last segment is the value name and the rest is
 * the key, which GetParentPath and GetBasename split apart. GetRegistryKey does the actual opening
 * and creates missing keys only when asked for a writable key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Diagnostics;

namespace Brimeto.Utils
{
    public sealed class RegistryHelper
    {
        public RegistryHelper(string product)
        {
            this.Product = product;
        }

        public string Product {
            get;
            private set;
        }

        /// <summary>
        /// "Opts/Name" reads Name from key Opts, and "Opts/" reads that key's default value.
        /// Returns null when setting is null or the key doesn't exist; the key is never created
        /// here.
        /// </summary>
        public string GetProductSetting(string setting)
        {
            if (setting == null)
            {
                return null;
            }
            string parentPath = RegistryHelper.GetParentPath(setting);
            string valueName = RegistryHelper.GetBasename(setting);
            RegistryKey productSettingKey = RegistryHelper.GetProductSettingKey(this.Product, parentPath, false);
            if (productSettingKey == null)
            {
                return null;
            }
            string result = (string)productSettingKey.GetValue(valueName);
            productSettingKey.Close();
            return result;
        }

        /// <summary>
        /// Opens the key and creates any missing segment. A null value deletes the value, silently
        /// if it's absent; any other value is written as a string.
        /// </summary>
        public void SetProductSetting(string setting, string value)
        {
            if (setting == null)
            {
                return;
            }
            string parentPath = RegistryHelper.GetParentPath(setting);
            string valueName = RegistryHelper.GetBasename(setting);
            RegistryKey productSettingKey = RegistryHelper.GetProductSettingKey(this.Product, parentPath, true);
            if (productSettingKey != null && value == null)
            {
                productSettingKey.DeleteValue(valueName, false);
            }
            else
            {
                productSettingKey.SetValue(valueName, value, RegistryValueKind.String);
            }
            productSettingKey.Close();
        }

        public bool DeleteProductSetting(string setting)
        {
            return RegistryHelper.DeleteProductSettingKey(this.Product, setting);
        }

        /// <summary>
        /// Deletes a whole subtree, and a null or empty setting targets the product key itself.
        /// Example: product P with setting "x\" becomes "x", giving path Software/Brimeto/P/x,
        /// parent Software/Brimeto/P and basename x.
        /// </summary>
        private static bool DeleteProductSettingKey(string product, string setting = "")
        {
            if (setting == null)
            {
                setting = "";
            }
            setting = setting.Replace('\\', '/').TrimEnd(new char[]
            {
                '/'
            });
            string path = string.Format("Software/Brimeto/{0}/{1}", product, setting);
            path = path.TrimEnd(new char[]
            {
                '/'
            });
            string parentPath = RegistryHelper.GetParentPath(path);
            string basename = RegistryHelper.GetBasename(path);
            Debug.Assert(String.Format("{0}/{1}", parentPath, basename).StartsWith("Software/Brimeto"), "Tried to delete a SubKey that doesn't belong to Brimeto.");
            RegistryKey registryKey = RegistryHelper.GetRegistryKey(parentPath, false, RegistryHive.CurrentUser);
            bool result;
            // Existence is checked through a read-only open first, because a writable open would
            // create missing parent keys. False means nothing was deleted.
            if (registryKey == null || !registryKey.GetSubKeyNames().Contains(basename, StringComparer.OrdinalIgnoreCase))
            {
                result = false;
            }
            else
            {
                registryKey = RegistryHelper.GetRegistryKey(parentPath, true, RegistryHive.CurrentUser);
                registryKey.DeleteSubKeyTree(basename, false);
                result = true;
            }
            return result;
        }

        public RegistryKey GetSettingKey(string setting = "", bool writable = false)
        {
            return RegistryHelper.GetProductSettingKey(this.Product, setting, writable);
        }

        /// <summary>
        /// An empty setting leaves a trailing slash that GetRegistryKey trims, so the product key
        /// itself is returned.
        /// </summary>
        private static RegistryKey GetProductSettingKey(string product, string setting = "", bool writable = false)
        {
            string path = string.Format("Software/Brimeto/{0}/{1}", product, setting);
            return RegistryHelper.GetRegistryKey(path, writable, RegistryHive.CurrentUser);
        }

        /// <summary>
        /// Drops empty segments, then the last one; a trailing slash keeps the whole path. "a//b/c"
        /// gives "a/b", "a/b/" gives "a/b", and "" gives "".
        /// </summary>
        private static string GetParentPath(string path)
        {
            Debug.Assert(path != null, "Got a null path");
            List<string> parts = path.Replace('\\', '/').Split(new char[]
            {
                '/'
            }).ToList<string>();
            string last = parts.Last<string>();
            parts.RemoveAll((string s) => string.IsNullOrWhiteSpace(s));
            if (string.IsNullOrWhiteSpace(last))
            {
                parts.Add("");
            }
            if (parts.Count > 0)
            {
                parts.RemoveAt(parts.Count - 1);
            }
            return string.Join("/", parts);
        }

        /// <summary>
        /// Returns the last segment as written, which is empty for a trailing slash; that empty
        /// name addresses the key's default value.
        /// </summary>
        private static string GetBasename(string path)
        {
            return path.Replace('\\', '/').Split(new char[]
            {
                '/'
            }).Last<string>();
        }

        /// <summary>
        /// Walks from the hive root and compares each segment case-insensitively. A missing segment
        /// returns null for a read-only open and is created for a writable one. Each parent is
        /// closed once its child is open, so only the returned key stays open and the caller owns
        /// it.
        /// </summary>
        public static RegistryKey GetRegistryKey(string path, bool writable = false, RegistryHive baseKey = RegistryHive.CurrentUser)
        {
            string[] subkeys = new string[0];
			path = path.Replace('\\', '/').TrimEnd(new char[]
			{
				'/'
			});
            if (path != null)
            {
                subkeys = path.Split(new char[]
                {
                    '/'
                });
            }
            RegistryKey result = RegistryKey.OpenBaseKey(baseKey, RegistryView.Default);
            foreach (string subkey in subkeys)
            {
                IEnumerable<string> existing = from x in result.GetSubKeyNames()
                                             select x.ToUpperInvariant();
                if (!existing.Contains(subkey.ToUpperInvariant()))
                {
                    if (!writable)
                    {
                        return null;
                    }
                    result.CreateSubKey(subkey);
                }
                RegistryKey childKey = result.OpenSubKey(subkey, writable);
                result.Close();
                result = childKey;
            }
            return result;
        }
    }
}
