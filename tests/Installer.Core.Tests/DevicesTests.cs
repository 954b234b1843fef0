/*
 * Checks device collection. It reads the properties of the single present Intel display device,
 * reads the one extra device that appears when non-present devices are included, and reads a
 * property repeatedly through one DevicePropertyGetter to show that each device gets its own
 * value.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.WindowsAPI.APIs.DeviceManagerApi;

namespace Installer.Core.Tests;

public class DevicesTests
{
    [Fact]
    public async Task CollectsThePresentIntelDevicesWithTheirProperties()
    {
        // With false only the present device comes back. With true, as in the next test, a second
        // device is added.
        var device = Assert.Single(await TestData.Services().DevicesCollector.GetIntelSupportedDevicesAsync(false));

        var display = Assert.IsType<DisplayDevice>(device);
        Assert.Equal(@"PCI\VEN_8086&DEV_9A49&SUBSYS_0A1F1028&REV_01\3&11583659&0&10", display.DeviceInstancePath);
        Assert.Equal(("Intel(R) Iris(R) Xe Graphics", "Intel Corporation", "31.0.101.5333"), (display.DisplayName, display.Manufacturer, display.Version));
        Assert.Equal(@"{4d36e968-e325-11ce-bfc1-08002be10318}\0000", display.DriverKey);
        Assert.Equal(Path.Combine(TestData.DriverStore, "iigd_dch.inf_amd64_5333", "iigd_dch.inf"), display.DriverStoreLocationPath);
        // A problem code of 0 goes with a working device, and the matching id is the hardware id
        // without its SUBSYS and REV parts.
        Assert.Equal((0, @"PCI\VEN_8086&DEV_9A49"), (display.DeviceProblemCode, display.MatchingDeviceId));
        Assert.Equal(3, display.HardwareIds!.Count);
        Assert.Equal(@"PCI\VEN_8086&DEV_9A49", display.CompatibleIds![1]);
        var extension = Assert.Single(display.ExtendedConfigurationIds!);
        // The extended configuration id points at the published oem2.inf and at its install
        // section.
        Assert.Equal(("oem2.inf", "iTGL_ExtInst"), (extension.PublishedOEMInfFileName, extension.InfSection));
    }

    [Fact]
    public async Task NonPresentDevicesComeWithTheirOwnProperties()
    {
        var devices = await TestData.Services().DevicesCollector.GetIntelSupportedDevicesAsync(true);

        var arc = Assert.Single(devices, d => d.DeviceInstancePath!.Contains("DEV_56A0"));
        Assert.Equal(2, devices.Count);
        // The non-present Arc device has problem code 28 and no installed driver version or
        // driver-store path.
        Assert.Equal(("Intel(R) Arc(TM) A770 Graphics", 28, null, null), (arc.DisplayName, arc.DeviceProblemCode, arc.Version, arc.DriverStoreLocationPath));
        Assert.Empty(arc.ExtendedConfigurationIds);
        Assert.All(arc.HardwareIds, id => Assert.Contains("DEV_56A0", id));
    }

    [Fact]
    public void OneGetterReadingOneKeyForEachDeviceGivesEachDeviceItsOwnValue()
    {
        // DeviceInfoSet is disposable, so using releases it when the test ends.
        using var deviceInfoSet = new DeviceInfoSet(false);
        var getter = new DevicePropertyGetter();
        var instanceIdKey = DevicePropertiesRepository.DeviceInstanceId;

        // The same getter and the same key are reused for every device in the set.
        var instanceIds = deviceInfoSet.GetDevices().Select(d => getter.TryGetProperty<string>(instanceIdKey, deviceInfoSet, d)).ToList();

        // Three distinct ids show that each read gives that device's own value, not a value kept
        // from an earlier device.
        Assert.Equal(3, instanceIds.Distinct().Count());
    }
}
