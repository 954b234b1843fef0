/*
 * Builds a LoggerMessage from a message and its parameters, optionally with an explicit message
 * type.
 */
namespace Installer.Core.Services.LoggingServices;

public interface IInstallationDetailsMessageConverter
{
    LoggerMessage ConvertToLoggerMessage(string message, params object[] messageParameters);
    LoggerMessage ConvertToLoggerMessage(string message, LoggerMessage.MessageType type, params object[] messageParameters);
}
