/*
 * Device setup classes the installer distinguishes, with Unknown as the zero default.
 */
namespace Installer.Core.Models.Enums;

public enum DeviceSetupClassType
{
    Unknown,
    General,
    Display,
    Media,
    Extension,
    System,
    SoftwareComponent,
    USBDevice,
    CTADriverDevices
}
