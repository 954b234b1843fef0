/*
 * Answers platform-generation questions: asynchronously whether any platform is Gen12 or newer,
 * and whether the given bundles include DG2.
 */
using Installer.Core.Models;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;

public interface IDeviceGenerationDeterminer
{
    Task<bool> IsAnyPlatformGen12OrNewerAsync();
    bool IsAnyPlatformDg2(ICollection<DeviceDataBundle> deviceBundles);
}
