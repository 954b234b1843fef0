/*
 * Exit codes with explicit values; the numbers 6 and 8 to 13 have no member.
 */
namespace Installer.Core.Models.Enums;

public enum MupExitCodes
{
    SUCCESS = 0,
    UNKNOWN_OPTION = 1,
    PASSWORD_REQUIRED = 2,
    PLATFORM_UNSUPPORTED = 3,
    SYSTEM_ERROR = 4,
    DEP_HARD_ERROR = 5,
    DEP_SOFT_ERROR = 7,
    REBOOT_REQUIRED = 14,
    REBOOTING_SYSTEM = 15
}
