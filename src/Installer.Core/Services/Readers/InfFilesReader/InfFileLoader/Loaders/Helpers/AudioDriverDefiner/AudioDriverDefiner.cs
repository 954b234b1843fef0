/*
 * A path counts as an audio driver when its bare file name, ignoring case, is in
 * Constants.AudioDriverInfFileNames.
 */
namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.AudioDriverDefiner;

public class AudioDriverDefiner : IAudioDriverDefiner
{
    public bool IsAudioDriver(string infFilePath)
        => Constants.AudioDriverInfFileNames.Contains(Path.GetFileName(infFilePath), StringComparer.OrdinalIgnoreCase);
}
