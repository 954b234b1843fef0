/*
 * Asynchronously picks the installer's own INF files for a device, either as matching base INFs or
 * as extension INFs.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector;

public interface IInstallerInfSelector
{
    Task<ICollection<IInfFile>> GetMatchingInfFilesForDeviceAsync(IDevice device);
    Task<ICollection<IInfFile>> GetExtensionInfFilesForDeviceAsync(IDevice device);
}
