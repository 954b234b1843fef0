using Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector.Collectors;

namespace Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector.Collectors;

/// <summary>
/// Unlike IGeneralFileVersionCollector, implementations declare which files they handle through
/// DoesCollectorSupportFile, so several collectors can be tried for one file.
/// </summary>
public interface IVersionCollector
{
    /// <summary>
    /// Checks if the collector supports the file.
    /// </summary>
    /// <param name="filePath">Path of the file.</param>
    /// <returns>True if the collector supports the file, otherwise false.</returns>
    public bool DoesCollectorSupportFile(string filePath);
    
    /// <summary>
    /// Collects the version of a file.
    /// </summary>
    /// <param name="filePath">Path of the file.</param>
    /// <returns><see cref="Version"/> of the file.</returns>
    public Version Collect(string filePath);
}
