/*
 * Locates acad.exe of the newest AutoCAD release recorded under the local machine hive, optionally
 * only one whose folder has a given variant subfolder. Release subkeys are ordered by the version
 * after their first letter, and each product subkey's AcadLocation is read. The first existing
 * acad.exe wins, and null means none was found.
 */
using System;
using System.IO;
using System.Linq;
using Brimeto.Utils;
using Microsoft.Win32;

namespace OwnACCL
{
    internal static class AutoCADFinder
    {
        // AutoCAD records each installation under Software/Autodesk/AutoCAD/R<release>/ACAD-<id>:<language>
        internal static AutoCADInstallation GetLatest(string variant)
        {
            var hk = RegistryHelper.GetRegistryKey("Software/Autodesk/AutoCAD", false, RegistryHive.LocalMachine);
            if (hk is null) return null;

            string acad = hk.GetSubKeyNames()
                .Where(r => Version.TryParse(r.Substring(1), out _))
                .OrderByDescending(r => Version.Parse(r.Substring(1)))
                .SelectMany(r => hk.OpenSubKey(r).GetSubKeyNames().Select(p => hk.OpenSubKey($"{r}\\{p}").GetValue("AcadLocation") as string))
                .Where(d => d is not null && (String.IsNullOrWhiteSpace(variant) || Directory.Exists(Path.Combine(d, variant))))
                .Select(d => Path.Combine(d, "acad.exe"))
                .FirstOrDefault(File.Exists);
            return acad is null ? null : new AutoCADInstallation { AcadExe = acad };
        }
    }
}
