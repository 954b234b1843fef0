/*
 * Contract whose Load takes an InfFileBase and returns nothing, so any outcome is a side effect.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader
{
    public interface IInfFileBaseLoader
    {
        void Load(InfFileBase infFile);
    }
}
