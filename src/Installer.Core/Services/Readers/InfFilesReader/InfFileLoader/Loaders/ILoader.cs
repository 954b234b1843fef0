/*
 * INF loader for one device setup class, named by LoaderTarget, that fills an INF file model.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders;

public interface ILoader
{
    DeviceSetupClassType LoaderTarget { get; }
    void Load(IInfFile infFile);
}
