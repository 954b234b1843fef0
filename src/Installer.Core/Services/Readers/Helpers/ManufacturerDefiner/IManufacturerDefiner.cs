/*
 * Tests for the manufacturer these members are named for, by whole device, by manufacturer name,
 * or by hardware IDs.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;

public interface IManufacturerDefiner
{
    public bool IsIntelDevice(IDevice device);
    public bool IsIntelManufacturerName(string manufacturerName);
    public bool IsIntelManufacturerId(IEnumerable<string> hardwareIds);
}
