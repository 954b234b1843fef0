/*
 * Asynchronously builds a device model from a SetupApi device info set and one of its entries.
 */
using PInvoke;

using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders;
using Installer.WindowsAPI.APIs.DeviceManagerApi;

namespace Installer.Core.Services.Readers.DevicesReader;

public interface IDeviceFactory
{
    Task<IDevice> CreateDeviceAsync(DeviceInfoSet deviceInfoSet, SetupApi.SP_DEVINFO_DATA deviceInfo);
}
