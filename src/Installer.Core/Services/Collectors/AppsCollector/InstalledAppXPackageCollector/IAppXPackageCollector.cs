/*
 * Queries installed AppX packages by family name, either as a yes/no check or as a list of
 * matching packages.
 */
using Installer.Core.Models;

namespace Installer.Core.Services.Collectors.AppsCollector.InstalledAppXPackageCollector;

public interface IAppXPackageCollector
{
    bool IsAppInstalled(string packageFamilyName);
    ICollection<AppXPackageInfo> FindPackages(string packageFamilyName);
}
