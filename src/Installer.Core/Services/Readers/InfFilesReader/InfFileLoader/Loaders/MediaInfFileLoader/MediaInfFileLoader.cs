using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader;

/// <summary>
/// Runs the loaders of media INF files.
/// </summary>
public class MediaInfFileLoader(IEnumerable<IMediaLoader> mediaLoaders) : ILoader
{
    public DeviceSetupClassType LoaderTarget => DeviceSetupClassType.Media;

    public void Load(IInfFile infFile)
    {
        if (infFile is not MediaInfFile mediaInfFile)
        {
            return;
        }

        foreach (var mediaLoader in mediaLoaders)
        {
            mediaLoader.Load(mediaInfFile);
        }
    }
}
