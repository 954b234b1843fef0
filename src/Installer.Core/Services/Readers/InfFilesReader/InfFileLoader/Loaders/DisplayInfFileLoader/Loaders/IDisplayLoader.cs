/*
 * One loading step that fills data into a display INF file model.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader.Loaders;

public interface IDisplayLoader
{
    void Load(DisplayInfFile displayInfFile);
}
