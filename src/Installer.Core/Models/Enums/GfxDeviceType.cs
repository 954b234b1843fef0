/*
 * Graphics device kinds; Unknown comes first, so it is the default value.
 */
namespace Installer.Core.Models.Enums;

public enum GfxDeviceType
{
    Unknown,
    Discrete,
    Integrated
}
