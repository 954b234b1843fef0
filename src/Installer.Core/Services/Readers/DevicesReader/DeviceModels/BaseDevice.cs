using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders;
using PInvoke;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The device file base description.
/// </summary>
public class BaseDevice
{
	/// <summary>
	/// The device information data.
	/// </summary>
	public SetupApi.SP_DEVINFO_DATA DeviceInfoData { get; set; }

	/// <summary>
	/// Gets the device setup class GUID.
	/// </summary>
	public virtual Guid ClassGuid => DeviceInfoData.ClassGuid;

	/// <inheritdoc cref="IDevice.DeviceInstancePath"/>
	public virtual string? DeviceInstancePath { get; set; }

	/// <inheritdoc cref="IDevice.DeviceDriverInfPath"/>
	public virtual string? DeviceDriverInfPath { get; set; }

	/// <inheritdoc cref="IDevice.DriverKey"/>
	public virtual string? DriverKey { get; set; }

	/// <inheritdoc cref="IDevice.DisplayName"/>
	public virtual string? DisplayName { get; set; }

	/// <inheritdoc cref="IDevice.Manufacturer"/>
	public virtual string? Manufacturer { get; set; }

	/// <inheritdoc cref="IDevice.Version"/>
	public virtual string? Version { get; set; }

	/// <inheritdoc cref="IDevice.DriverStoreLocationPath"/>
	public virtual string? DriverStoreLocationPath { get; set; }

	/// <inheritdoc cref="IDevice.DeviceProblemCode"/>
	public virtual int? DeviceProblemCode { get; set; }

	/// <inheritdoc cref="IDevice.MatchingDeviceId"/>
	public virtual string? MatchingDeviceId { get; set; }

	/// <inheritdoc cref="IDevice.HardwareIds"/>
	public virtual IList<string>? HardwareIds { get; set; }

	/// <inheritdoc cref="IDevice.CompatibleIds"/>
	public virtual IList<string>? CompatibleIds { get; set; }

	/// <inheritdoc cref="IDevice.ExtendedConfigurationIds"/>
	public virtual IList<ExtendedConfigurationEntry>? ExtendedConfigurationIds { get; set; }
}
