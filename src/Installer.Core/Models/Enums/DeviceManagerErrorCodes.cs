/*
 * Explicitly numbered device problem codes, comparable with raw integer problem codes.
 */
namespace Installer.Core.Models.Enums;

public enum DeviceManagerErrorCodes
{
    DeviceNoProblemCode = 0,
    CannotFindEnoughFreeResources = 12,
    DeviceRebootRequiredCode = 14
}
