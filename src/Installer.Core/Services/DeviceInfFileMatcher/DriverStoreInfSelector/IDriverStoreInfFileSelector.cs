/*
 * Asynchronous driver-store lookups for a device: the base driver INF in use (nullable), the
 * extension INFs in use, and the matching INFs in the store.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.DriverStoreInfSelector;

public interface IDriverStoreInfFileSelector
{
    Task<IInfFile?> CollectBaseDriverInUseForDeviceAsync(IDevice device);
    Task<ICollection<IInfFile>> CollectExtensionDriversInUseForDeviceAsync(IDevice device);
    Task<ICollection<IInfFile>> CollectMatchingIntelDriversForDeviceAsync(IDevice device);
}
