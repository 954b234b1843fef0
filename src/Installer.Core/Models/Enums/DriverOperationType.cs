/*
 * The three driver operations: install, uninstall and roll back.
 */
namespace Installer.Core.Models.Enums;

public enum DriverOperationType
{
    Installation,
    Uninstallation,
    Rollback
}
