/*
 * Decides from INF matching whether any device belongs to a newer graphics family. Both checks ask
 * the compatibility validation manager which models entry a device matches in a display INF, then
 * inspect that entry's install section name. The Gen12+ check gathers devices and installer INFs
 * itself, while the DG2 check works on bundles already paired with their best INF. Any exception
 * is logged and reported as false, so false also covers failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Installer.Core.Models;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer
{
    public class DeviceGenerationDeterminer : IDeviceGenerationDeterminer
    {
        private readonly IDevicesCollector _devicesCollector;
        private readonly IInstallerDriverCollector _installerDriverCollector;
        private readonly ICompatibilityValidationManager _compatibilityValidationManager;

        /// <summary>
        /// Dependencies are stored without null checks; a null one fails inside the methods, where
        /// the catch turns it into false.
        /// </summary>
        public DeviceGenerationDeterminer(
            IDevicesCollector devicesCollector,
            IInstallerDriverCollector installerDriverCollector,
            ICompatibilityValidationManager compatibilityValidationManager
        )
        {
            _devicesCollector = devicesCollector;
            _installerDriverCollector = installerDriverCollector;
            _compatibilityValidationManager = compatibilityValidationManager;
        }

        public async Task<bool> IsAnyPlatformGen12OrNewerAsync()
        {
            try
            {
                var displayAndOtherDevices = await _devicesCollector.GetIntelSupportedDevicesAsync(false);
                var installerInfFiles = await _installerDriverCollector.InstallerInfFiles;

                foreach (var device in displayAndOtherDevices)
                {
                    // Every device is tried against every display INF, not only its best match;
                    // the first pair whose section name contains any of the Gen12+ names, ignoring
                    // case, ends the search with true.
                    foreach (var display in installerInfFiles.Where(f => f is DisplayInfFile))
                    {
                        var matchingEntry = _compatibilityValidationManager.MatchingModelsEntryForDevice(device, display);
                        // A matched entry with a null InstallSectionName throws here and ends in
                        // false through the catch.
                        if (matchingEntry != null &&
                            Constants.Gen12PlusInstallSectionNames.Any(n =>
                                matchingEntry.InstallSectionName.Contains(n, StringComparison.OrdinalIgnoreCase)))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while defining if platform is Gen12+");
            }
            return false;
        }

        /// <summary>
        /// Only each bundle's best matching installer INF is consulted, and only when it is a
        /// DisplayInfFile; bundles with no device or a non-display INF are skipped. The DG2 prefix
        /// may appear anywhere in the section name, ignoring case. A null collection throws inside
        /// the try and returns false.
        /// </summary>
        public bool IsAnyPlatformDg2(ICollection<DeviceDataBundle> deviceBundles)
        {
            try
            {
                foreach (var deviceBundle in deviceBundles)
                {
                    var device = deviceBundle.Device;
                    if (device != null)
                    {
                        var display = deviceBundle.BestMatchingInstallerInf as DisplayInfFile;
                        if (display != null)
                        {
                            var matchingEntry = _compatibilityValidationManager.MatchingModelsEntryForDevice(device, display);
                            if (matchingEntry != null &&
                                matchingEntry.InstallSectionName.Contains(Constants.DG2InstallSectionNamePrefix, StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while defining if platform is DG2");
            }
            return false;
        }
    }
}
