/*
 * Lists installed applications by reading every subkey under two uninstall registry paths in
 * HKEY_LOCAL_MACHINE, one per constant. Each subkey's full path is passed to an InstalledAppInfo.
 * The two finder methods rescan the registry on every call and filter the results
 * case-insensitively, one by display name and one by bundle upgrade code. Each public method logs
 * exceptions and returns an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models;
using Installer.Logging;
using Microsoft.Win32;
using System.Linq;

namespace Installer.Core.Services.Collectors.AppsCollector.InstalledAppsCollector
{
    public class InstalledAppsCollector : IInstalledAppsCollector
    {
        public IEnumerable<InstalledAppInfo> CollectInstalledApps()
        {
            try
            {
                var apps32Bit = EnumerateInstalledApps(Constants.UninstallAppRegKey);
                var apps64Bit = EnumerateInstalledApps(Constants.Win64UninstallAppRegKey);

                // ToList runs both lazy enumerations here, inside the try, so registry errors
                // raised while reading are caught and logged rather than reaching the caller.
                // Concat keeps entries from both paths, so an app listed under both appears twice.
                return apps32Bit.Concat(apps64Bit).ToList();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while getting all installed apps.");
            }

            return new List<InstalledAppInfo>();
        }

        public ICollection<InstalledAppInfo> FindAppByDisplayName(string displayName)
        {
            try
            {
                // Null or empty input is logged as an error and returns an empty list without
                // touching the registry.
                if (string.IsNullOrEmpty(displayName))
                {
                    Logger.Error("Cannot find application by display name. Display name is NULL or empty");
                    return new List<InstalledAppInfo>();
                }

                List<InstalledAppInfo> installedApps = new List<InstalledAppInfo>();

                // Each call enumerates both registry paths again. Entries that are null, or whose
                // Name is null, never match.
                foreach (var installedApp in CollectInstalledApps())
                {
                    if (installedApp?.Name?.Equals(displayName, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        installedApps.Add(installedApp);
                    }
                }

                return installedApps;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while finding application by display name");
            }

            return new List<InstalledAppInfo>();
        }

        public ICollection<InstalledAppInfo> FindAppByBundleUpgradeCode(string upgradeCode)
        {
            try
            {
                // Same guard as the display-name search: null or empty input logs an error and
                // reads nothing.
                if (string.IsNullOrEmpty(upgradeCode))
                {
                    Logger.Error("Cannot find application by upgrade code. Upgrade code is NULL or empty");
                    return new List<InstalledAppInfo>();
                }

                List<InstalledAppInfo> installedApps = new List<InstalledAppInfo>();

                foreach (var installedApp in CollectInstalledApps())
                {
                    // Apps with no BundleUpgradeCode never match. Comparison ignores case, so
                    // "{ABC}" matches "{abc}".
                    if (installedApp?.BundleUpgradeCode?.Equals(upgradeCode, StringComparison.OrdinalIgnoreCase) == true)
                    {
                        installedApps.Add(installedApp);
                    }
                }

                return installedApps;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while finding application by upgrade code");
            }

            return new List<InstalledAppInfo>();
        }

        /// <summary>
        /// Iterator method: the base key is opened only when enumeration starts and disposed when
        /// it finishes or the enumerator is disposed. A missing base key yields nothing.
        /// </summary>
        private static IEnumerable<InstalledAppInfo> EnumerateInstalledApps(string localMachineSubPath)
        {
            using (RegistryKey? baseAppKey = Registry.LocalMachine.OpenSubKey(localMachineSubPath))
            {
                if (baseAppKey == null)
                {
                    yield break;
                }

                var baseAppKeyNames = baseAppKey.GetSubKeyNames();

                // Read each app metadata
                foreach (var keyName in baseAppKeyNames)
                {
                    // Subkeys for which OpenSubKey returns null are skipped, not treated as
                    // errors.
                    using (RegistryKey? appKey = baseAppKey.OpenSubKey(keyName))
                    {
                        if (appKey == null)
                            continue;

                        // RegistryKey.ToString gives the full key path including the
                        // HKEY_LOCAL_MACHINE root. The yield sits inside the using block, so the
                        // subkey stays open until the consumer moves to the next item.
                        yield return new InstalledAppInfo(appKey.ToString());
                    }
                }
            }
        }
    }
}
