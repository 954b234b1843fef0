/*
 * Tells whether the INF file at a path is an audio driver.
 */
namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.AudioDriverDefiner;

public interface IAudioDriverDefiner
{
    public bool IsAudioDriver(string infFilePath);
}
