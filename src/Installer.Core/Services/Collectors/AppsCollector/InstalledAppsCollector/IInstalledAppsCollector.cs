/*
 * Lists installed apps, or finds them by display name or bundle upgrade code; lookups return
 * collections, allowing several matches.
 */
using Installer.Core.Models;

namespace Installer.Core.Services.Collectors.AppsCollector.InstalledAppsCollector;

public interface IInstalledAppsCollector
{
    IEnumerable<InstalledAppInfo> CollectInstalledApps();
    ICollection<InstalledAppInfo> FindAppByDisplayName(string displayName);
    ICollection<InstalledAppInfo> FindAppByBundleUpgradeCode(string upgradeCode);
}
