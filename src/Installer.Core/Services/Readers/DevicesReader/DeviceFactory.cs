/*
 * Builds a populated device object for one SetupAPI device entry. The entry's setup class GUID is
 * looked up in a static table to pick a class type. The injected delegate creates the matching
 * device object, and each property is then read from the device info set through the property
 * getter and dedicated loaders. The driver store path is derived from the INF path read earlier,
 * so that read must come first. Any exception is logged and turns into a null result.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceDriverStoreLocator;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Logging;
using Installer.WindowsAPI.APIs.DeviceManagerApi;
using PInvoke;

namespace Installer.Core.Services.Readers.DevicesReader;

/// <summary>
/// The device factory.
/// </summary>
/// <param name="deviceFactory">The device factory.</param>
/// <param name="devicePropertyGetter">The device property getter.</param>
/// <param name="displayNameLoader">The device display name loader.</param>
/// <param name="deviceDriverStoreLocator">The device driver store locator.</param>
/// <param name="extendedConfigurationIdsLoader">The extended configuration ids loader.</param>
public class DeviceFactory(
	Func<DeviceSetupClassType, IDevice> deviceFactory,
	IDevicePropertyGetter devicePropertyGetter,
	IDisplayNameLoader displayNameLoader,
	IDeviceDriverStoreLocator deviceDriverStoreLocator,
	IExtendedConfigurationIdsLoader extendedConfigurationIdsLoader) : IDeviceFactory
{
	/// <summary>
	/// Maps setup class GUIDs to class types, and GUIDs not listed here are treated as unsupported.
	/// Guid.Empty is listed as Unknown, so an entry with no class GUID still gets every property
	/// loaded, unlike an unlisted GUID.
	/// </summary>
	public static readonly IDictionary<Guid, DeviceSetupClassType> DeviceSetupClassesDefinitions =
		new Dictionary<Guid, DeviceSetupClassType>()
	{
		{ Guid.Empty, DeviceSetupClassType.Unknown },
		{ new ("4d36e968-e325-11ce-bfc1-08002be10318"), DeviceSetupClassType.Display },
		{ new ("e2f84ce7-8efa-411c-aa69-97454ca4cb57"), DeviceSetupClassType.Extension },
		{ new ("4d36e96c-e325-11ce-bfc1-08002be10318"), DeviceSetupClassType.Media },
		{ new ("5c4c3332-344d-483c-8739-259e934c9cc8"), DeviceSetupClassType.SoftwareComponent },
		{ new ("4d36e97d-e325-11ce-bfc1-08002be10318"), DeviceSetupClassType.System },
		{ new ("88BAE032-5A81-49f0-BC3D-A4FF138216D6"), DeviceSetupClassType.USBDevice },
	};

	/// <inheritdoc/>
	public async Task<IDevice?> CreateDeviceAsync(DeviceInfoSet deviceInfoSet, SetupApi.SP_DEVINFO_DATA deviceInfo)
	{
		try
		{
			var guid = deviceInfo.ClassGuid;
			if (!DeviceSetupClassesDefinitions.ContainsKey(guid))
			{
				// An unlisted GUID returns the Unknown-type object with nothing assigned, not even
				// DeviceInfoData.
				return deviceFactory(DeviceSetupClassType.Unknown);
			}

			var classType = DeviceSetupClassesDefinitions[guid];

			var device = deviceFactory(classType);

			// Assigned first because BaseDevice derives ClassGuid from this struct.
			device.DeviceInfoData = deviceInfo;

			device.DeviceInstancePath =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceInstanceId, deviceInfoSet, deviceInfo);

			device.DeviceDriverInfPath =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceDriverInfPath, deviceInfoSet, deviceInfo);

			device.DriverKey =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceDriver, deviceInfoSet, deviceInfo);

			device.DisplayName =
					displayNameLoader.GetProperty(deviceInfoSet, deviceInfo);

			device.Manufacturer =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceManufacturer, deviceInfoSet, deviceInfo);

			device.Version =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceDriverVersion, deviceInfoSet, deviceInfo);

			// Uses the INF path read above, so moving this before that assignment would pass an
			// unset path.
			device.DriverStoreLocationPath = deviceDriverStoreLocator.Locate(device.DeviceDriverInfPath);

			// Convert.ToInt32 throws OverflowException for a uint above int.MaxValue, which the
			// catch below turns into a null device.
			device.DeviceProblemCode =
				Convert.ToInt32(devicePropertyGetter.TryGetProperty<uint>(DevicePropertiesRepository.DeviceProblemCode, deviceInfoSet, deviceInfo));

			device.MatchingDeviceId =
				devicePropertyGetter.TryGetProperty<string>(DevicePropertiesRepository.DeviceMatchingDeviceId, deviceInfoSet, deviceInfo);

			// A missing ID list becomes an empty list, so callers such as the Intel hardware-ID
			// check can enumerate it without a null test.
			device.HardwareIds =
					devicePropertyGetter.TryGetProperty<IEnumerable<string>>(DevicePropertiesRepository.DeviceHardwareIds, deviceInfoSet, deviceInfo)
					?.ToList()
					?? [];

			device.CompatibleIds =
				devicePropertyGetter.TryGetProperty<IEnumerable<string>>(DevicePropertiesRepository.DeviceCompatibleIds, deviceInfoSet, deviceInfo)
				?.ToList()
				?? [];

			device.ExtendedConfigurationIds = extendedConfigurationIdsLoader.GetProperty(deviceInfoSet, deviceInfo);

			return device;
		}
		catch (Exception ex)
		{
			Logger.Exception(ex, $"Something went wrong while creating device. Guid = \"{deviceInfo.ClassGuid.ToString() ?? "NULL"}\".");
		}

		return null;
	}
}
