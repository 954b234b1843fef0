/*
 * INF model for the Extension setup class; adds nothing beyond the base.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class ExtensionInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.Extension;
}
