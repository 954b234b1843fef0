using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Collectors.DeviceCollector;

/// <summary>
/// Disposable, so whoever owns the collector must dispose it; includeNonPresent widens the result
/// beyond present devices.
/// </summary>
public interface IDevicesCollector : IDisposable
{
    /// <summary>
    /// Collects present and non-present Intel supported devices registered in system.
    /// </summary>
    /// <returns>Collection of present and non-present Intel supported devices.</returns>
    Task<ICollection<IDevice>> GetIntelSupportedDevicesAsync(bool includeNonPresent);
}

/// <summary>
/// Formats devices into one text block under the given header.
/// </summary>
public interface IDeviceDetailsPreparer
{
    string PrepareDetailedInfoAboutDevices(IEnumerable<IDevice> devices, string header);
}
