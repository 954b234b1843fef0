/*
 * INF model for the SoftwareComponent setup class; adds nothing beyond the base.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class SoftwareComponentInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.SoftwareComponent;
}
