/*
 * Exposes device bundles matched to INF files as lazily awaited collections, one of which also
 * covers not-present devices, plus Reset. A second contract renders bundles under a header as
 * detail text.
 */
using Installer.Core.Models;

using Installer.SharedLogic.Models;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector;

public interface IDeviceBundleCollector
{
    AsyncLazy<ICollection<DeviceDataBundle>> IntelDevicesWithMatchingInfFiles { get; }
    AsyncLazy<ICollection<DeviceDataBundle>> IntelDevicesWithMatchingInfFilesIncludingNotPresent { get; }

    void Reset();
}

public interface IDeviceBundleDetailsPreparer
{
    string PrepareDetailedInfoAboutDeviceBundles(IEnumerable<DeviceDataBundle> deviceBundles, string header);
}
