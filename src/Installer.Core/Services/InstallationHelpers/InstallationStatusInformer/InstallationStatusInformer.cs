using System;
using System.Collections.Generic;

using Installer.Core.Models.Enums;
using Installer.Logging;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    public class InstallationStatusInformer : IInstallationStatusInformer
    {
        private readonly List<IInstallationStatusObserver> _observers = new List<IInstallationStatusObserver>();

        public void RegisterObserver(IInstallationStatusObserver observer)
        {
            // Duplicate registrations are ignored, so each observer gets each status once.
            if (!_observers.Contains(observer))
            {
                _observers.Add(observer);
            }
        }

        public void UnregisterObserver(IInstallationStatusObserver observer)
        {
            _observers.Remove(observer);
        }

        public void NotifyObservers(InstallationStatus status, params string[] messageParameters)
        {
            // Observers must not register or unregister from inside ReactOnInstallationStatus.
            // Changing the list during this loop throws from the enumerator, which is outside the
            // per-observer catch.
            foreach (var observer in _observers)
            {
                // A failing observer is logged and skipped, and the remaining observers are still
                // notified.
                try
                {
                    observer.ReactOnInstallationStatus(status.ToString(), messageParameters);
                }
                catch (Exception e)
                {
                    Logger.Exception(e, $"Something went wrong while notifying observer about installation status \"{status}\".");
                }
            }
        }
    }
}
