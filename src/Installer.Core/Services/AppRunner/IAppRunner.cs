namespace Installer.Core.Services.AppRunner;

/// <summary>
/// True means only that the process started, not that it completed.
/// </summary>
public interface IAppRunner
{
    /// <summary>
    /// Starts an application.
    /// </summary>
    /// <param name="path">Path to the executable file</param>
    /// <returns>True if process was started successfully, otherwise false</returns>
    bool Run(string path);
}
