/*
 * Logs installation details, optionally with a message type, and registers observers of log
 * messages.
 */
namespace Installer.Core.Services.LoggingServices;

public interface IInstallationDetailsLogger
{
    void Log(string message, params object[] messageParameters);
    void Log(string message, LoggerMessage.MessageType type, params object[] messageParameters);
    void RegisterObserver(ILoggerObserver observer);
}
