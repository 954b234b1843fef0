/*
 * Observer pattern for installation progress: observers register and unregister, and
 * NotifyObservers passes a status enum with message parameters, while the observer callback takes
 * the status as a string.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;

public interface IInstallationStatusInformer
{
    public void RegisterObserver(IInstallationStatusObserver observer);
    public void UnregisterObserver(IInstallationStatusObserver observer);
    public void NotifyObservers(InstallationStatus status, params string[] messageParameters);
}

public interface IInstallationStatusObserver
{
    public void ReactOnInstallationStatus(string status, params string[] messageParameters);
}
