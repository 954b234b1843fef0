namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;

/// <summary>
/// OperationsTimes holds the measurements that LogTimes writes out.
/// </summary>
public interface IPerformanceMeasurer
{
    public ICollection<OperationTime> OperationsTimes { get; }
    /// <summary>
    /// Logs times of the measured operations.
    /// </summary>
    /// <returns>True for success, false otherwise.</returns>
    public bool LogTimes();
}
