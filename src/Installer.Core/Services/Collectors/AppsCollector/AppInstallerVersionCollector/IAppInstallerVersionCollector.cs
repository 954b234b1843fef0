/*
 * Contract that returns the Version of an app installer file, given its path.
 */
namespace Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector;

public interface IAppInstallerVersionCollector
{
    public Version Collect(string filePath);
}
