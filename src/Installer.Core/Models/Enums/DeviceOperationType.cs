/*
 * Kinds of device operation, from starting over to components-only runs.
 */
namespace Installer.Core.Models.Enums;

public enum DeviceOperationType
{
    StartOver,
    Update,
    Repair,
    Uninstallation,
    ComponentsOnly
}
