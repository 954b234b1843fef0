/*
 * INF model for the Media setup class. IsIntelAudioDriver is true only when both the audio flag
 * and the Intel flag are set.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class MediaInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.Media;
    public bool IsAudioDriver { get; set; }
    public bool IsIntelAudioDriver => IsAudioDriver && IsIntelManufacturer;
}
