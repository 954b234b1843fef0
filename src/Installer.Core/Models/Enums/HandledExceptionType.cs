namespace Installer.Core.Models.Enums;

/// <summary>
/// Failure and warning conditions the installer handles: platform and OS mismatches, failed
/// install, repair or uninstall, signature errors, disk space, reboot needs, downgrades and
/// concurrent installations.
/// </summary>
public enum HandledExceptionType
{
    WrongPlatform,
    WrongOperatingSystem,
    FreshInstallationFailed,
    InstallationFailed,
    RepairFailed,
    ExtrasComponentInstallationFailed,
    UninstallationFailed,
    NoDriverToInstallFound,
    NoDriverToUninstallFound,
    DriverDigitalSignatureError,
    ExtrasDigitalSignatureError,
    InsufficientDiskSpace,
    AutoRebootRequired,
    RebootRequired,
    DriverTypeDowngradeError,
    DriverLegacy4IdToDchError,
    DriverLegacy4IdToDchWarning,
    OtherDriverInstallationIsInProgress
}
