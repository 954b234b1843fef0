/*
 * Progress stages reported during an installation run, from preparing resources and collecting
 * driver info, through installing or uninstalling INFs, to finalizing, reverting and cleanup.
 */
namespace Installer.Core.Models.Enums;

public enum InstallationStatus
{
    UninstallingGraphicsInfs,
    UninstallingAudioInfs,
    InstallingGraphicsInfs,
    InstallingAudioInfs,
    InstallingExtensionInfs,
    PreparingDriverResources,
    InitializingInstallation,
    CollectingInfoAboutDrivers,
    RevertingDriverOperations,
    FinalizingDriverOperation,
    FinalizingInstallation,
    InstallingExtras,
    FirmwareUpdateInProgress,
    FWUpdateServiceStart,
    CleaningUpOldDrivers
}
