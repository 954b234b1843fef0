/*
 * Reads a device's extended configuration IDs as a list from a SetupApi device info set and entry.
 */
using Installer.WindowsAPI.APIs.DeviceManagerApi;

using PInvoke;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders;

public interface IExtendedConfigurationIdsLoader
{
    IList<ExtendedConfigurationEntry> GetProperty(DeviceInfoSet deviceInfoSet, SetupApi.SP_DEVINFO_DATA deviceInfo);
}
