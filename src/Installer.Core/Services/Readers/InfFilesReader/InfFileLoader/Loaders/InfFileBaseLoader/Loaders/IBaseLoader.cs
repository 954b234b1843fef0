/*
 * Contract exposing LoadProperty on an InfFileBase; it returns void, so results come only as side
 * effects.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader.Loaders
{
    public interface IBaseLoader
    {
        void LoadProperty(InfFileBase infFile);
    }
}
