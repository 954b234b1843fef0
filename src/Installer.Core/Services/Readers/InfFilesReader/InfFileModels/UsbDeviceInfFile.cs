/*
 * INF model for the USBDevice setup class; adds nothing beyond the base.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class UsbDeviceInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.USBDevice;
}
