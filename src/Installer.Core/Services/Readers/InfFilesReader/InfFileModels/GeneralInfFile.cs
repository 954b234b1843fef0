/*
 * Fallback INF model that reports the Unknown setup class, used when no specific type matches.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class GeneralInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.Unknown;
}
