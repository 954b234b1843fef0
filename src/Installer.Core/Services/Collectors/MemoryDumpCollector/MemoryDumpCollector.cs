/*
 * Writes a minidump of the running process into a log directory.
 * CollectMemoryDumpForCurrentProcess picks the directory and makes sure it exists through the
 * secured directory creator. It then builds a timestamped file name and asks the dbghelp wrapper
 * for the dump, returning true only when that call succeeds. Failures and exceptions are logged
 * and reported as false.
 */
using System.Diagnostics;
using System.Globalization;
using Installer.Logging;
using Installer.SharedLogic.Security.FileSystemAccessSecurityServices;
using Installer.SharedLogic.Services.Logging;
using Installer.WindowsAPI.APIs.DbghelpApi;

namespace Installer.Core.Services.Collectors.MemoryDumpCollector;

public class MemoryDumpCollector : IMemoryDumpCollector
{
    #region Fields
    private readonly ILoggerVariables _loggerVariables;
    private readonly IDbhelpApi _dbhelpApi;
    private readonly ISecuredDirectoryCreator _securedDirectoryCreator;
    #endregion

    #region Constructors
    public MemoryDumpCollector(ILoggerVariables loggerVariables, IDbhelpApi dbhelpApi, ISecuredDirectoryCreator securedDirectoryCreator)
    {
        _loggerVariables = loggerVariables;
        _dbhelpApi = dbhelpApi;
        _securedDirectoryCreator = securedDirectoryCreator;
    }
    #endregion

    #region Public methods
    public bool CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE dumpType)
    {
        try
        {
            // The Process object is disposed when the method exits.
            using var currentProcess = Process.GetCurrentProcess();
            var dumpFileTargetDirectory = GetDumpTargetDirectory();
            // This runs before the dump call so the target folder exists when the file is written.
            _securedDirectoryCreator.CreateDirectory(dumpFileTargetDirectory.FullName, false);
            var fullDumpFileName = GetDumpTargetFullName(currentProcess.ProcessName, dumpFileTargetDirectory);

            Logger.Message($"Collecting memory dump file(type: {dumpType}, process: {currentProcess.ProcessName}, location: \"{fullDumpFileName}\").");
            var result = _dbhelpApi.CollectMiniDump(currentProcess, fullDumpFileName, dumpType);
            if (result)
            {
                Logger.Message("Collecting memory dump file - DONE.");
                return true;
            }
            Logger.Error("Collecting memory dump file - FAILED.");
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while collecting memory dump for current process.");
        }
        // Reached after a failed dump or any exception.
        return false;
    }
    #endregion

    #region Private methods
    private static string GetDumpTargetFullName(string processName, DirectoryInfo dumpFileTargetDirectory)
    {
        // The timestamp uses local time in invariant culture with format yyyyMMddTHHmmss, so it
        // does not vary by locale and names for one process sort by time. The template receives
        // the process name as argument 0 and the timestamp as argument 1.
        var dumpFileName = string.Format(CultureInfo.InvariantCulture, Constants.DefaultDumpFileNameTemplate, processName, DateTime.Now.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture));
        return Path.Combine(dumpFileTargetDirectory.FullName, dumpFileName);
    }

    private DirectoryInfo GetDumpTargetDirectory()
    {
        var additionalLogFilePath = _loggerVariables.AdditionalLogFilePath;
        var installerLogfileDirectory = _loggerVariables.DefaultInstallerLogFileDirectory;

        // The additional log file's folder is used only when that path is set and the file exists.
        // Otherwise dumps go to the default installer log directory.
        if (additionalLogFilePath == null || !File.Exists(additionalLogFilePath))
        {
            return new DirectoryInfo(installerLogfileDirectory);
        }
        var additionalLogFileDirectory = new FileInfo(additionalLogFilePath).Directory;
        // FileInfo.Directory can be null; in that case the default directory is used and a warning
        // is logged.
        if (additionalLogFileDirectory == null)
        {
            Logger.Warning(@"Cannot find memory dump target directory using additional log file path");
            return new DirectoryInfo(installerLogfileDirectory);
        }
        return additionalLogFileDirectory;
    }
    #endregion
}
