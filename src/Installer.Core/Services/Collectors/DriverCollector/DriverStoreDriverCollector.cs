/*
 * Finds Intel driver packages in the Windows driver store and caches them. IntelInfFiles wraps
 * GetIntelInfFilesAsync in an AsyncLazy, so the scan runs on the first await and its result is
 * shared until Reset restarts it. The scan lists INF files down to one folder level under the
 * driver store directory and keeps those whose names match the supported or basic display adapter
 * lists. It then parses them, keeps the Intel-manufactured ones, and logs each one's store
 * location and published name.
 */
using System.Linq;
using System.Text;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.SharedLogic.Locators.DriverStoreLocator;
using Installer.SharedLogic.Locators.FileLocator;
using Installer.SharedLogic.Models;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.Collectors.DriverCollector;

public class DriverStoreDriverCollector : IDriverStoreDriverCollector
{
    #region Constants
    /// <summary>
    /// Depth passed to the file locator when listing INF files under the driver store directory.
    /// </summary>
    private const int DriverStoreSearchingFolderDepth = 1;
    #endregion

    #region Fields
    private readonly IDriverStoreLocator _driverStoreLocator;
    private readonly IFileLocator _fileLocator;
    private readonly IInfFileFactory _infFileFactory;
    #endregion

    #region Constructors
    public DriverStoreDriverCollector(IDriverStoreLocator driverStoreLocator, IFileLocator fileLocator, IInfFileFactory infFileFactory)
    {
        _driverStoreLocator = driverStoreLocator;
        _fileLocator = fileLocator;
        _infFileFactory = infFileFactory;
        // Only the wrapper is created here; the factory method runs on the first await, not in the
        // constructor.
        IntelInfFiles = new AsyncLazy<ICollection<IInfFile>>(GetIntelInfFilesAsync);
    }
    #endregion

    #region Properties
    public AsyncLazy<ICollection<IInfFile>> IntelInfFiles { get; }
    #endregion

    #region Public methods
    /// <summary>
    /// After Restart, the next await of IntelInfFiles scans the driver store again instead of
    /// returning the cached list.
    /// </summary>
    public void Reset()
    {
        IntelInfFiles.Restart();
    }
    #endregion

    #region Private methods
    private async Task<ICollection<IInfFile>> GetIntelInfFilesAsync()
    {
        try
        {
            var driverStoreDirectory = _driverStoreLocator.LocateDriverStoreDirectory();
            // GetFiles is synchronous, so it runs on the thread pool to keep the caller's thread
            // free.
            var driverStoreInfFilePaths = (await Task.Run(() => _fileLocator.GetFiles(driverStoreDirectory.FullName, Constants.FilePatternForInfFileSearch, DriverStoreSearchingFolderDepth)).ConfigureAwait(false)).ToList();
            // Name filtering runs before parsing, so only candidate files are read. The
            // manufacturer check on the next line then drops non-Intel packages among them.
            var driverStoreAllIntelInfFilesPaths = driverStoreInfFilePaths.Where(f => IsSupportedInfFile(f) || IsBasicDisplayAdapter(f)).ToList();
            var driverStoreAllIntelInfFiles = (await _infFileFactory.CreateInfFilesFromPathsAsync(driverStoreAllIntelInfFilesPaths).ConfigureAwait(false)).Where(i => i.IsIntelManufacturer).ToList();
            Log("Supported INF files in DriverStore:", GetInfFileInfos(driverStoreAllIntelInfFiles));
            return driverStoreAllIntelInfFiles;
        }
        catch (Exception exception)
        {
            // Any failure in locating, listing, parsing or gathering log details ends here, and
            // the caller receives an empty list.
            Logger.Exception(exception, "Something went wrong while searching for Intel INF files in DriverStore.");
        }
        return new List<IInfFile>();
    }

    private void Log(string collectionHeader, ICollection<(string Path, string ShortName)> infFileInfos)
    {
        try
        {
            // A null list is thrown and caught just below, so only an error is logged and the
            // caller is not interrupted.
            if (infFileInfos == null)
            {
                throw new ArgumentNullException(nameof(infFileInfos));
            }
            var logBuilder = new StringBuilder();
            logBuilder.AppendLine();
            logBuilder.AppendLine(collectionHeader);
            logBuilder.AppendLine("{");
            foreach (var infInformation in infFileInfos)
            {
                logBuilder.AppendLine("\t{");
                logBuilder.AppendLine($"\t\tDriver Store location: \"{infInformation.Path}\"");
                logBuilder.AppendLine($"\t\tPublished name: \"{infInformation.ShortName}\"");
                logBuilder.AppendLine("\t}");
            }
            logBuilder.AppendLine("}");
            Logger.Message(logBuilder.ToString());
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while logging list of the INF files.");
        }
    }

    private ICollection<(string Path, string ShortName)> GetInfFileInfos(ICollection<IInfFile> infFiles)
    {
        var infFileInfos = new List<(string Path, string ShortName)>();
        foreach (var infFile in infFiles)
        {
            // The published name is looked up from the driver store location, not from the INF
            // path the file was parsed from.
            var driverStoreLocation = SetupApi.GetInfDriverStoreLocation(infFile.InfFilePath);
            var publishedName = SetupApi.GetInfPublishedName(driverStoreLocation);
            infFileInfos.Add((driverStoreLocation, publishedName));
        }
        return infFileInfos;
    }

    private bool IsBasicDisplayAdapter(string infFilePath)
    {
        // Matching is a case-insensitive suffix test on the full path, so a listed name matches
        // regardless of letter case.
        return Constants.BasicDisplayAdapterInfFileNames.Any(n => infFilePath.EndsWith(n, StringComparison.OrdinalIgnoreCase));
    }

    private bool IsSupportedInfFile(string infFilePath)
    {
        return Constants.SupportedInfFileNames.Any(n => infFilePath.EndsWith(n, StringComparison.OrdinalIgnoreCase));
    }
    #endregion
}
