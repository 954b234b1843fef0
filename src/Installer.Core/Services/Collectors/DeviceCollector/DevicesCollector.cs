/*
 * Enumerates Device Manager devices and builds device models for a subset of them. A device is
 * kept when it belongs to a known setup class and is either a software component or identified as
 * Intel by hardware ID or manufacturer name. GetIntelSupportedDevicesAsync opens its own device
 * information set and filters the raw entries through IsSupportedDevice, IsSoftwareComponentDevice
 * and IsIntelDevice. It then hands each remaining entry to the device factory in parallel before
 * disposing the set. Errors are logged and turn into an empty list.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;
using Installer.Logging;
using Installer.WindowsAPI.APIs.DeviceManagerApi;
using static PInvoke.SetupApi;

namespace Installer.Core.Services.Collectors.DeviceCollector;

public class DevicesCollector : IDevicesCollector, IDisposable
{
    #region Fields
    private readonly IDeviceFactory _deviceFactory;
    private readonly IManufacturerDefiner _manufacturerDefiner;
    private readonly IDevicePropertyGetter _devicePropertyGetter;
    private bool disposedValue;
    #endregion

    #region Constructors
    public DevicesCollector(IDeviceFactory deviceFactory, IManufacturerDefiner manufacturerDefiner, IDevicePropertyGetter devicePropertyGetter)
    {
        _deviceFactory = deviceFactory;
        _manufacturerDefiner = manufacturerDefiner;
        _devicePropertyGetter = devicePropertyGetter;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Dispose releases only this set; the sets opened in GetIntelSupportedDevicesAsync are
    /// disposed by that method itself.
    /// </summary>
    public DeviceInfoSet? DeviceInfoSet { get; set; }
    #endregion

    #region Public methods
    public async Task<ICollection<IDevice>> GetIntelSupportedDevicesAsync(bool includeNonPresent)
    {
        try
        {
            // The constructor flag is the negation of includeNonPresent.
            var deviceInfoSet = includeNonPresent ? new DeviceInfoSet(false) : new DeviceInfoSet(true);
            try
            {
                // The class check runs first, so the property lookups in IsIntelDevice happen only
                // for devices of a known setup class. Software components pass without any
                // manufacturer check.
                var deviceInfoDataList = deviceInfoSet.GetDevices().Where(IsSupportedDevice).Where(d => IsSoftwareComponentDevice(d) || IsIntelDevice(deviceInfoSet, d)).ToList();
                if (deviceInfoDataList.Count == 0)
                {
                    Logger.Message("No Intel devices were found.");
                    return new List<IDevice>();
                }
                var supportedDevices = new List<IDevice>();
                // Devices are created concurrently, so the result order need not match enumeration
                // order. The lock is needed because List is not thread-safe.
                await Parallel.ForEachAsync(deviceInfoDataList, async (devInfoData, _) =>
                {
                    var device = await _deviceFactory.CreateDeviceAsync(deviceInfoSet, devInfoData).ConfigureAwait(false);
                    lock (supportedDevices) supportedDevices.Add(device);
                });
                return supportedDevices;
            }
            finally
            {
                // This runs only after every factory call has finished, because the parallel loop
                // is awaited first.
                deviceInfoSet?.Dispose();
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while collecting Intel devices from Device Manager");
        }
        return new List<IDevice>();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
    #endregion

    #region Protected methods
    /// <summary>
    /// disposedValue makes repeated calls harmless.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                DeviceInfoSet?.Dispose();
            }
            disposedValue = true;
        }
    }
    #endregion

    #region Private methods
    private bool IsIntelDevice(DeviceInfoSet deviceInfoSet, SP_DEVINFO_DATA deviceInfoData)
    {
        // Hardware IDs are checked first. The manufacturer name is consulted when they are
        // missing, empty, or not recognized as Intel.
        var hardwareIds = _devicePropertyGetter.TryGetProperty<ICollection<string>>(DevicePropertiesRepository.DeviceHardwareIds, deviceInfoSet, deviceInfoData);
        if (hardwareIds != null && hardwareIds.Count > 0)
        {
            if (_manufacturerDefiner.IsIntelManufacturerId(hardwareIds))
            {
                return true;
            }
        }
        var manufacturerName = _devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceManufacturer, deviceInfoSet, deviceInfoData);
        return _manufacturerDefiner.IsIntelManufacturerName(manufacturerName);
    }

    private bool IsSupportedDevice(SP_DEVINFO_DATA deviceInfoData)
    {
        return DeviceFactory.DeviceSetupClassesDefinitions.Keys.Contains(deviceInfoData.ClassGuid);
    }

    private bool IsSoftwareComponentDevice(SP_DEVINFO_DATA deviceInfoData)
    {
        return DeviceFactory.DeviceSetupClassesDefinitions.TryGetValue(deviceInfoData.ClassGuid, out var deviceSetupClass) && deviceSetupClass == DeviceSetupClassType.SoftwareComponent;
    }
    #endregion
}
