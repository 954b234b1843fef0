/*
 * Reads a device's extended configuration IDs as a string list and turns each string into an
 * ExtendedConfigurationEntry. The result is never null: a missing property gives an empty list.
 * Any exception, whether from the cast in the property getter or from parsing one entry, is logged
 * and also yields an empty list rather than a partial one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static PInvoke.SetupApi;

using Installer.WindowsAPI.APIs.DeviceManagerApi;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders
{
    public class ExtendedConfigurationIdsLoader : IExtendedConfigurationIdsLoader
    {
        private readonly IDevicePropertyGetter _devicePropertyGetter;

        public ExtendedConfigurationIdsLoader(IDevicePropertyGetter devicePropertyGetter)
        {
            _devicePropertyGetter = devicePropertyGetter;
        }

        public IList<ExtendedConfigurationEntry> GetProperty(DeviceInfoSet deviceInfoSet, SP_DEVINFO_DATA deviceInfo)
        {
            try
            {
                var extendedConfigurationIdsEntries = _devicePropertyGetter.TryGetProperty<IEnumerable<string>>(DevicePropertiesRepository.DeviceExtendedConfigurationIds, deviceInfoSet, deviceInfo);
                if (extendedConfigurationIdsEntries is null)
                {
                    return new List<ExtendedConfigurationEntry>();
                }
                // ToList forces every entry to be parsed here, inside the try, so a failure on a
                // single string is caught now rather than later while the caller enumerates.
                return extendedConfigurationIdsEntries.Select(i => new ExtendedConfigurationEntry(i)).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while loading HardwareIds property.");
            }
            return new List<ExtendedConfigurationEntry>();
        }
    }
}
