/*
 * Validates a message template and its arguments, then formats them with invariant culture into a
 * LoggerMessage. The two overloads differ only in whether the severity is passed or left as Info.
 * Any problem is logged and becomes a null result instead of an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using Installer.Logging;

namespace Installer.Core.Services.LoggingServices
{
    public class InstallationDetailsMessageConverter : IInstallationDetailsMessageConverter
    {
        public LoggerMessage ConvertToLoggerMessage(string message, params object[] messageParameters)
        {
            try
            {
                if (message is null)
                {
                    throw new ArgumentNullException(nameof(message));
                }

                // A null argument array makes Any itself throw, which also ends in a null result.
                if (messageParameters.Any(parameter => parameter is null))
                {
                    throw new ArgumentException($"One of the '{message}' message parameters is null");
                }

                // Example: "Installed {0} of {1}" with 2 and 5 gives "Installed 2 of 5"; a
                // template with unescaped braces or more placeholders than arguments throws
                // FormatException and yields null.
                message = string.Format(CultureInfo.InvariantCulture, message, messageParameters);

                return new LoggerMessage(message);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while converting message to logger message");
            }
            return null;
        }

        public LoggerMessage ConvertToLoggerMessage(string message, LoggerMessage.MessageType type, params object[] messageParameters)
        {
            try
            {
                if (message is null)
                {
                    throw new ArgumentNullException(nameof(message));
                }

                if (messageParameters.Any(parameter => parameter is null))
                {
                    throw new ArgumentException($"One of the '{message}' message parameters is null");
                }

                message = string.Format(CultureInfo.InvariantCulture, message, messageParameters);

                return new LoggerMessage(message, type);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while converting message to logger message");
            }
            return null;
        }
    }
}
