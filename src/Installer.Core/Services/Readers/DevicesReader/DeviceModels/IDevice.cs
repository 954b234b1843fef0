/*
 * Device model read through SetupApi. It holds the setup class, class GUID and SP_DEVINFO_DATA,
 * plus mostly settable driver and identity details such as the INF path, the driver store
 * location, and the hardware and compatible ID lists.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders;

using PInvoke;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

public interface IDevice
{
    DeviceSetupClassType SetupClassType { get; }
    SetupApi.SP_DEVINFO_DATA DeviceInfoData { get; set; }
    Guid ClassGuid { get; }
    string? DisplayName { get; set; }
    string? Manufacturer { get; set; }
    string? Version { get; set; }
    string? DeviceDriverInfPath { get; set; }
    string? DriverKey { get; set; }
    string? DeviceInstancePath { get; set; }
    string? DriverStoreLocationPath { get; set; }
    /// <summary>
    /// Nullable, so a missing value stays distinct from 0, which is DeviceNoProblemCode.
    /// </summary>
    int? DeviceProblemCode { get; set; }
    string? MatchingDeviceId { get; set; }
    IList<string> HardwareIds { get; set; }
    IList<string> CompatibleIds { get; set; }
    IList<ExtendedConfigurationEntry> ExtendedConfigurationIds { get; set; }
}
