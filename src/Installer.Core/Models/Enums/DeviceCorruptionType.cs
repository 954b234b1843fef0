/*
 * Kinds of device corruption found, including reboot-needed and a no-corruption state.
 */
namespace Installer.Core.Models.Enums;

public enum DeviceCorruptionType
{
    RegistryKeyCorruption,
    FilesCorruption,
    RebootRequired,
    NoCorruption
}
