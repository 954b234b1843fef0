/*
 * Lists the INF files shipped next to the installer and caches them. InstallerInfFiles wraps
 * GetInstallerInfFilesAsync in an AsyncLazy, so the directory is searched and parsed once, on the
 * first await. Every INF found is parsed and logged by path. Unlike the driver store scan, no name
 * or manufacturer filter is applied.
 */
using System.IO;
using System.Text;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.SharedLogic.Locators.FileLocator;
using Installer.SharedLogic.Locators.InstallerLocator;
using Installer.SharedLogic.Locators.MupFileLocator;
using Installer.SharedLogic.Models;
using Installer.SharedLogic.Security.PathSecureLocationChecker;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.Collectors.DriverCollector;

public class InstallerDriverCollector : IInstallerDriverCollector
{
    #region Fields
    private readonly IPathSecureLocationChecker _pathSecureLocationChecker;
    private readonly IInfFileFactory _infFileFactory;
    private readonly IFileLocator _fileLocator;
    private readonly IInstallerLocator _installerLocator;
    private readonly IMupFileLocator _mupFileLocator;
    #endregion

    #region Constructors
    public InstallerDriverCollector(IPathSecureLocationChecker pathSecureLocationChecker, IInfFileFactory infFileFactory, IFileLocator fileLocator, IInstallerLocator installerLocator, IMupFileLocator mupFileLocator)
    {
        _pathSecureLocationChecker = pathSecureLocationChecker;
        _infFileFactory = infFileFactory;
        _fileLocator = fileLocator;
        _installerLocator = installerLocator;
        _mupFileLocator = mupFileLocator;
        // The search is deferred until InstallerInfFiles is first awaited. No member of this class
        // restarts it, so the result stays fixed for the instance's lifetime.
        InstallerInfFiles = new AsyncLazy<ICollection<IInfFile>>(GetInstallerInfFilesAsync);
    }
    #endregion

    #region Properties
    public AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; }
    #endregion

    #region Private methods
    private async Task<ICollection<IInfFile>> GetInstallerInfFilesAsync()
    {
        try
        {
            // Paths pass through FileInfo and back to FullName, which gives the factory absolute
            // paths.
            var installerInfFilesPaths = (await GetInstallerDirectoryInfFilePathsAsync().ConfigureAwait(false)).Select(f => f.FullName);
            var installerInfFiles = await _infFileFactory.CreateInfFilesFromPathsAsync(installerInfFilesPaths).ConfigureAwait(false);
            Log("INF files in installer location:", installerInfFiles);
            return installerInfFiles;
        }
        catch (Exception exception)
        {
            // A failure in locating, listing or parsing returns an empty list rather than
            // propagating.
            Logger.Exception(exception, "Something went wrong while searching for installer INF files.");
        }
        return new List<IInfFile>();
    }

    private async Task<ICollection<FileInfo>> GetInstallerDirectoryInfFilePathsAsync()
    {
        var rootDirectory = _installerLocator.LocateInstallerDirectory();
        // The installer directory is searched with depth 1, the same value
        // DriverStoreSearchingFolderDepth uses.
        var searchDepth = 1;
        // GetFiles is synchronous, so it runs on the thread pool.
        var installerInfFilesPaths = await Task.Run(() => _fileLocator.GetFiles(rootDirectory.FullName, Constants.FilePatternForInfFileSearch, searchDepth)).ConfigureAwait(false);
        return installerInfFilesPaths.Select(path => new FileInfo(path)).ToList();
    }

    private void Log(string collectionHeader, ICollection<IInfFile> infFiles)
    {
        try
        {
            // Null is rejected and caught below, so only an error is logged.
            if (infFiles == null)
            {
                throw new ArgumentNullException(nameof(infFiles));
            }
            var logBuilder = new StringBuilder();
            logBuilder.AppendLine();
            logBuilder.AppendLine(collectionHeader);
            logBuilder.AppendLine("{");
            foreach (var infFile in infFiles)
            {
                // Each path is written quoted, with a trailing comma, on its own tab-indented
                // line.
                logBuilder.Append("\t\"").Append(infFile.InfFilePath).AppendLine("\",");
            }
            logBuilder.AppendLine("}");
            Logger.Message(logBuilder.ToString());
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while logging list of the INF files.");
        }
    }
    #endregion
}
