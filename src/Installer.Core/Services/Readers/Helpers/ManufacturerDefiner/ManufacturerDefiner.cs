/*
 * Decides whether a device is Intel's, checking hardware IDs first and the manufacturer name
 * second.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;

/// <summary>
/// Defines the inf manufacturer.
/// </summary>
public class ManufacturerDefiner : IManufacturerDefiner
{
	/// <inheritdoc/>
	public bool IsIntelDevice(IDevice device)
	{
		if (device != null)
		{
			return this.IsIntelManufacturerId(device.HardwareIds) || this.IsIntelManufacturerName(device.Manufacturer);
		}

		return false;
	}

	/// <inheritdoc/>
	public bool IsIntelManufacturerName(string manufacturerName)
	{
		// Case-insensitive substring match against each listed name; a null name gives false.
		return Constants.IntelManufacturerNames.Any(n => manufacturerName?.Contains(n, StringComparison.OrdinalIgnoreCase) ?? false);
	}

	/// <inheritdoc/>
	public bool IsIntelManufacturerId(IEnumerable<string> hardwareIds)
	{
		// Matches if any hardware ID contains the Intel manufacturer ID, ignoring case.
		return hardwareIds.Any(id => id.Contains(Constants.IntelManufacturerId, StringComparison.OrdinalIgnoreCase));
	}
}
