/*
 * Immutable log entry holding formatted text and a severity, which is Info when only the text is
 * given; both values are set only by a constructor.
 */
namespace Installer.Core.Services.LoggingServices
{
    public class LoggerMessage
    {
        public enum MessageType
        {
            Info,
            Error,
            Warning
        }

        public LoggerMessage(string message)
        {
            Message = message;
            Type = MessageType.Info;
        }

        public LoggerMessage(string message, MessageType type)
        {
            Message = message;
            Type = type;
        }

        public string Message { get; }

        public MessageType Type { get; }
    }
}
