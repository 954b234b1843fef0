using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.AudioDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader.Loaders;

/// <summary>
/// Loads whether a media INF file is an audio driver.
/// </summary>
public class AudioDriverLoader(IAudioDriverDefiner audioDriverDefiner) : IMediaLoader
{
    public void Load(MediaInfFile mediaInfFile)
    {
        mediaInfFile.IsAudioDriver = audioDriverDefiner.IsAudioDriver(mediaInfFile.InfFilePath);
    }
}
