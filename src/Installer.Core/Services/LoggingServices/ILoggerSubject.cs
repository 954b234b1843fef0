namespace Installer.Core.Services.LoggingServices;

/// <summary>
/// Represents an observer in the observer design pattern. Reacts on new log messages.
/// </summary>
public interface ILoggerObserver
{
    /// <summary>
    /// Called once for each new message by the subject's NotifyObservers.
    /// </summary>
    void ReactOnNewLogMessage(LoggerMessage message);
}

/// <summary>
/// Represents a subject in the observer design pattern. Provides methods for registering, unregistering observers, and notifying observers of changes.
/// </summary>
public interface ILoggerSubject
{
    /// <summary>
    /// Observers get messages only after registering with the subject.
    /// </summary>
    void RegisterObserver(ILoggerObserver observer);
    void UnregisterObserver(ILoggerObserver observer);
    void NotifyObservers(LoggerMessage message);
}
