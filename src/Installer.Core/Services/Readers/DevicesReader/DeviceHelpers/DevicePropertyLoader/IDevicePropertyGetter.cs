using Installer.WindowsAPI.APIs.DeviceManagerApi;

using PInvoke;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;

/// <summary>
/// Provides functionality to retrieve specific property of specific device.
/// </summary>
public interface IDevicePropertyGetter
{
    /// <summary>
    /// Gets the device property.
    /// </summary>
    /// <typeparam name="T">Type of the property.</typeparam>
    /// <param name="property">Property to get.</param>
    /// <param name="deviceInfoSet">Device information.</param>
    /// <param name="deviceInfo">Device information data.</param>
    /// <returns>Device property.</returns>
    T TryGetProperty<T>(GenericDevicePropertyKey property, DeviceInfoSet deviceInfoSet, SetupApi.SP_DEVINFO_DATA deviceInfo);
}
