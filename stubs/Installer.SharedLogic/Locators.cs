// Stand-ins for Installer.SharedLogic's locators (unpublished installer library): files in a folder tree, the Driver Store
// under %SystemRoot%, and the installer folder the caller names.
using Installer.WindowsAPI;

namespace Installer.SharedLogic.Locators.FileLocator
{
    public interface IFileLocator
    {
        IEnumerable<string> GetFiles(string directory, string searchPattern, int depth);
    }

    public class FileLocator : IFileLocator
    {
        /// <summary>Files of the directory and of its subfolders down to <paramref name="depth"/> levels.</summary>
        public IEnumerable<string> GetFiles(string directory, string searchPattern, int depth)
        {
            IEnumerable<string> files = Directory.EnumerateFiles(directory, searchPattern);
            if (depth <= 0)
            {
                return files;
            }

            return files.Concat(Directory.EnumerateDirectories(directory).SelectMany(sub => GetFiles(sub, searchPattern, depth - 1)));
        }
    }
}

namespace Installer.SharedLogic.Locators.DriverStoreLocator
{
    public interface IDriverStoreLocator
    {
        DirectoryInfo LocateDriverStoreDirectory();
    }

    public class DriverStoreLocator : IDriverStoreLocator
    {
        public DirectoryInfo LocateDriverStoreDirectory() => new(SystemRoot.DriverStoreDirectory);
    }
}

namespace Installer.SharedLogic.Locators.InstallerLocator
{
    public interface IInstallerLocator
    {
        DirectoryInfo LocateInstallerDirectory();
    }

    public class InstallerLocator(string installerDirectory) : IInstallerLocator
    {
        public DirectoryInfo LocateInstallerDirectory() => new(installerDirectory);
    }
}

namespace Installer.SharedLogic.Locators.MupFileLocator
{
    public interface IMupFileLocator;
}

namespace Installer.SharedLogic.Security.PathSecureLocationChecker
{
    public interface IPathSecureLocationChecker;
}
