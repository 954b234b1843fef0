/*
 * Exposes INF files from the driver store as a lazily awaited collection, with Reset.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

using Installer.SharedLogic.Models;

namespace Installer.Core.Services.Collectors.DriverCollector;

public interface IDriverStoreDriverCollector
{
    public AsyncLazy<ICollection<IInfFile>> IntelInfFiles { get; }
    void Reset();
}
