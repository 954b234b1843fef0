/*
 * Turns raw message templates into LoggerMessage objects through the injected converter, keeps
 * each one in an in-memory list and pushes it to every registered observer. Messages the converter
 * rejects by returning null are dropped: they are neither stored nor sent. Observers are called
 * synchronously, in registration order, on the thread that called Log.
 */
using System;
using System.Collections.Generic;

namespace Installer.Core.Services.LoggingServices
{
    public class InstallationDetailsLogger : IInstallationDetailsLogger, ILoggerSubject
    {
        private readonly List<LoggerMessage> _loggedMessages = new List<LoggerMessage>();
        private readonly List<ILoggerObserver> _observers = new List<ILoggerObserver>();
        private readonly IInstallationDetailsMessageConverter _installationDetailsMessageConverter;

        public InstallationDetailsLogger(IInstallationDetailsMessageConverter installationDetailsMessageConverter)
        {
            // The converter is required because both Log overloads call it unconditionally.
            _installationDetailsMessageConverter = installationDetailsMessageConverter ??
                throw new ArgumentNullException(nameof(installationDetailsMessageConverter));
        }

        public void Log(string message, params object[] messageParameters)
        {
            var loggerMessage = _installationDetailsMessageConverter.ConvertToLoggerMessage(message, messageParameters);
            if (loggerMessage != null)
            {
                _loggedMessages.Add(loggerMessage);
                NotifyObservers(loggerMessage);
            }
        }

        public void Log(string message, LoggerMessage.MessageType type, params object[] messageParameters)
        {
            var loggerMessage = _installationDetailsMessageConverter.ConvertToLoggerMessage(message, type, messageParameters);
            if (loggerMessage != null)
            {
                _loggedMessages.Add(loggerMessage);
                NotifyObservers(loggerMessage);
            }
        }

        #region Observer

        /// <summary>
        /// Duplicates are ignored, so an observer registered twice still receives each message
        /// once; List.Contains decides duplication through the observer's Equals.
        /// </summary>
        public void RegisterObserver(ILoggerObserver observer)
        {
            if (!_observers.Contains(observer))
            {
                _observers.Add(observer);
            }
        }

        public void UnregisterObserver(ILoggerObserver observer)
        {
            if (_observers.Contains(observer))
            {
                _observers.Remove(observer);
            }
        }

        /// <summary>
        /// An exception from one observer propagates out of Log and skips the observers after it;
        /// registering or unregistering from inside a callback modifies the list during
        /// enumeration, which List&lt;T&gt; rejects with InvalidOperationException.
        /// </summary>
        public void NotifyObservers(LoggerMessage message)
        {
            foreach (var observer in _observers)
            {
                observer.ReactOnNewLogMessage(message);
            }
        }

        #endregion
    }
}
