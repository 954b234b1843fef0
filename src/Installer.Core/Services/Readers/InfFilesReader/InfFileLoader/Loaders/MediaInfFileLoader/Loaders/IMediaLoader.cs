/*
 * Contract that loads a MediaInfFile; Load returns void, so any result is a side effect.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader.Loaders
{
    public interface IMediaLoader
    {
        void Load(MediaInfFile mediaInfFile);
    }
}
