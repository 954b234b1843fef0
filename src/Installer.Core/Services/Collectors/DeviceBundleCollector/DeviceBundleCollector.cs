/*
 * Builds one DeviceDataBundle per supported device. Each bundle records the driver-store INFs that
 * match the device, the base and extension INFs it currently uses, and the installer's own
 * matching base and extension INFs. Devices are grouped by hardware IDs so the full matching runs
 * once per group; other group members fetch only their own in-use INFs and reuse the group's
 * matched lists. Two AsyncLazy properties hold results with and without non-present devices, and
 * Reset restarts both. Failures are logged and yield an empty collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.DeviceInfFileMatcher.DriverStoreInfSelector;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.SharedLogic.Models;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    public class DeviceBundleCollector : IDeviceBundleCollector
    {
        /// <summary>
        /// Supplies the supported devices; the two INF selectors below provide the driver-store and
        /// installer INF lookups.
        /// </summary>
        private readonly IDevicesCollector _devicesCollector;
        private readonly IDriverStoreInfFileSelector _driverStoreInfFileSelector;
        private readonly IInstallerInfSelector _installerInfFileSelector;
        
        public DeviceBundleCollector(
            IDevicesCollector devicesCollector,
            IDriverStoreInfFileSelector driverStoreInfFileSelector,
            IInstallerInfSelector installerInfFileSelector)
        {
            _devicesCollector = devicesCollector ?? throw new ArgumentNullException(nameof(devicesCollector));
            _driverStoreInfFileSelector = driverStoreInfFileSelector ?? throw new ArgumentNullException(nameof(driverStoreInfFileSelector));
            _installerInfFileSelector = installerInfFileSelector ?? throw new ArgumentNullException(nameof(installerInfFileSelector));

            // Both lazies wrap the same method and differ only in the includeNonPresent flag
            // passed to it.
            IntelDevicesWithMatchingInfFiles = new AsyncLazy<ICollection<DeviceDataBundle>>(() =>
                GetIntelDevicesWithMatchingInfFilesAsync(false));

            IntelDevicesWithMatchingInfFilesIncludingNotPresent = new AsyncLazy<ICollection<DeviceDataBundle>>(() =>
                GetIntelDevicesWithMatchingInfFilesAsync(true));
        }

        public AsyncLazy<ICollection<DeviceDataBundle>> IntelDevicesWithMatchingInfFiles { get; }
        public AsyncLazy<ICollection<DeviceDataBundle>> IntelDevicesWithMatchingInfFilesIncludingNotPresent { get; }

        /// <summary>
        /// Calls Restart on both lazy values, so the present-only and including-not-present results
        /// are reset together.
        /// </summary>
        public void Reset()
        {
            IntelDevicesWithMatchingInfFiles.Restart();
            IntelDevicesWithMatchingInfFilesIncludingNotPresent.Restart();
        }

        public async Task<ICollection<DeviceDataBundle>> GetIntelDevicesWithMatchingInfFilesAsync(bool includeNonPresent)
        {
            try
            {
                var supportedIntelDevices = await _devicesCollector.GetIntelSupportedDevicesAsync(includeNonPresent);

                var deviceDataBundles = new List<DeviceDataBundle>();
                // DeviceByHardwareIdsComparer decides group membership. For example, three devices
                // with equal hardware IDs form one group: one full five-lookup match plus two
                // pairs of in-use lookups.
                var devicesGroupedByHardwareIds = supportedIntelDevices.GroupBy(d => d, new DeviceByHardwareIdsComparer());

                foreach (var group in devicesGroupedByHardwareIds)
                {
                    var device = group.FirstOrDefault();

                    // Guards against null device elements in the collected sequence.
                    if (device != null)
                    {
                        var matchedDriversForSingleDevice = await MatchDriversForSingleDeviceAsync(device).ConfigureAwait(false);
                        deviceDataBundles.Add(matchedDriversForSingleDevice);

                        // Handle remaining devices in the group
                        foreach (var dev in group.Skip(1))
                        {
                            // For the other devices only the in-use base and extension INFs are
                            // looked up per device. The driver-store and installer matches are
                            // copied from the first device's bundle, relying on equal hardware IDs
                            // producing equal matches.
                            var deviceInfInUse = await _driverStoreInfFileSelector.CollectBaseDriverInUseForDeviceAsync(dev);
                            var deviceInfExtensionsInUse = await _driverStoreInfFileSelector.CollectExtensionDriversInUseForDeviceAsync(dev);

                            deviceDataBundles.Add(
                                new DeviceDataBundle(
                                    matchedDriversForSingleDevice.MatchingDriverStoreInfFiles,
                                    deviceInfExtensionsInUse,
                                    deviceInfInUse,
                                    dev,
                                    matchedDriversForSingleDevice.AllMatchingInstallerInfs,
                                    matchedDriversForSingleDevice.AllMatchingExtensionInfs));
                        }
                    }
                }

                // The catch below also returns an empty list, so an empty result can mean either
                // no supported devices or a logged failure.
                return deviceDataBundles.ToList();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while searching for Display and Other devices supported by the installer.");
            }

            return new List<DeviceDataBundle>();
        }

        /// <summary>
        /// Starts all five lookups before awaiting any, so they can run concurrently. If any of
        /// them fails, awaiting WhenAll rethrows and the exception reaches the catch in
        /// GetIntelDevicesWithMatchingInfFilesAsync.
        /// </summary>
        private async Task<DeviceDataBundle> MatchDriversForSingleDeviceAsync(IDevice device)
        {
            // Collect data using asynchronous methods
            Task<ICollection<IInfFile>> matchingInfsInDriverStoreTask = _driverStoreInfFileSelector.CollectMatchingIntelDriversForDeviceAsync(device);
            Task<ICollection<IInfFile>> extensionInfsInUseTask = _driverStoreInfFileSelector.CollectExtensionDriversInUseForDeviceAsync(device);
            Task<IInfFile> infInUseTask = _driverStoreInfFileSelector.CollectBaseDriverInUseForDeviceAsync(device);
            Task<ICollection<IInfFile>> matchingInfsTask = _installerInfFileSelector.GetMatchingInfFilesForDeviceAsync(device);
            Task<ICollection<IInfFile>> extensionInfsTask = _installerInfFileSelector.GetExtensionInfFilesForDeviceAsync(device);

            // Wait for all tasks to complete
            await Task.WhenAll(matchingInfsInDriverStoreTask, extensionInfsInUseTask, infInUseTask, matchingInfsTask, extensionInfsTask).ConfigureAwait(false);

            // Get results after awaits
            ICollection<IInfFile> matchingInfsInDriverStore = await matchingInfsInDriverStoreTask;
            ICollection<IInfFile> extensionInfsInUse = await extensionInfsInUseTask;
            // These tasks have already completed, so each await only unwraps its result or
            // rethrows its exception.
            IInfFile infInUse = await infInUseTask;
            ICollection<IInfFile> matchingInfs = await matchingInfsTask;
            ICollection<IInfFile> extensionInfs = await extensionInfsTask;

            // Return the DataBundle
            return new DeviceDataBundle(matchingInfsInDriverStore, extensionInfsInUse, infInUse, device, matchingInfs, extensionInfs);
        }
    }
}
