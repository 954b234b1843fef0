/*
 * Picks a readable name for a device: its friendly name when that is non-empty, otherwise its
 * device description. Both reads go through the shared property getter, so repeated calls for the
 * same device are answered from its cache.
 */
using System;

using static PInvoke.SetupApi;

using Installer.WindowsAPI.APIs.DeviceManagerApi;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders
{
    public class DisplayNameLoader : IDisplayNameLoader
    {
        private readonly IDevicePropertyGetter _devicePropertyGetter;

        public DisplayNameLoader(IDevicePropertyGetter devicePropertyGetter)
        {
            _devicePropertyGetter = devicePropertyGetter;
        }

        public string GetProperty(DeviceInfoSet deviceInfoSet, SP_DEVINFO_DATA deviceInfo)
        {
            try
            {
                var deviceFriendlyName = _devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceFriendlyName, deviceInfoSet, deviceInfo);
                if (!string.IsNullOrEmpty(deviceFriendlyName))
                {
                    return deviceFriendlyName;
                }
                // An empty friendly name also falls through to the description, which may itself
                // be null; exceptions are logged and give null.
                return _devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceDesc, deviceInfoSet, deviceInfo);
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong during loading DisplayName property");
            }
            return null;
        }
    }
}
