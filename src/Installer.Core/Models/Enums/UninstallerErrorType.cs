/*
 * Two uninstaller error kinds: nothing to uninstall, or uninstall failed.
 */
namespace Installer.Core.Models.Enums;

public enum UninstallerErrorType
{
    NoComponentToUninstall,
    UninstallFailed
}
