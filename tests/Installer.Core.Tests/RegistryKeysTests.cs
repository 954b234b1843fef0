/*
 * Reads the registry keys that the sample iigd_dch.inf assigns to a display device, matched by its
 * hardware IDs. Each entry is converted to its registry value object so the tests can check value,
 * order and section.
 */
using Installer.Core.Managers.RegistryEditorOperation;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.RegistryKeysServices;

namespace Installer.Core.Tests;

public class RegistryKeysTests
{
    /// <summary>
    /// Builds a display device with two hardware IDs, with and without the revision part, that both
    /// carry the given device ID.
    /// </summary>
    private static DisplayDevice Device(string deviceId) => new(new GfxWorkstationTypeLoader(), new GfxDeviceTypeLoader())
    {
        DisplayName = deviceId,
        HardwareIds = [$@"PCI\VEN_8086&{deviceId}&SUBSYS_0A1F1028&REV_01", $@"PCI\VEN_8086&{deviceId}&SUBSYS_0A1F1028"]
    };

    private static async Task<ICollection<RegistryKeyBundle>> ReadKeysAsync(IDevice device)
    {
        var inf = await TestData.Services().InfFileFactory.CreateInfFileAsync(Path.Combine(TestData.InstallerDirectory, "Graphics", "iigd_dch.inf"));
        var reader = new InfFileRegistryKeyReader(TestData.Services().CompatibilityValidationManager);
        // ToList enumerates the reader's result once, inside the awaited helper.
        return reader.ReadAddRegistryKeysForDevice(new DriverDataBundle(device, inf)).ToList();
    }

    [Fact]
    public async Task ReadsTheMainAndHardwareKeysOfTheDevicesModelsEntryAsRegistryValues()
    {
        var keys = await ReadKeysAsync(Device("DEV_9A49"));

        // Main-section keys come before the HW key, and conversion yields int, string, string
        // array and byte array values as listed.
        Assert.Equal(
            [
                ("InstallDrvType", DDInstallSectionType.Main, (object?)0),
                ("DriverVersionText", DDInstallSectionType.Main, "32.0.101.6078"),
                ("UserModeDriverName", DDInstallSectionType.Main, new[] { "igdumdim64.dll", "igd10iumd64.dll" }),
                ("PlatformName", DDInstallSectionType.Main, "Tiger Lake"),
                ("FeatureMask", DDInstallSectionType.Main, new byte[] { 0x0f, 0xa0 }),
                ("LegacyRootDevice", DDInstallSectionType.HW, 1)
            ],
            keys.Select(k => (k.RegistryEntry.ValueEntryName, k.DdInstallSectionType, RegistryKeysParser.ConvertToRegistryKeyObject(k.RegistryEntry))));
    }

    [Fact]
    public async Task HexadecimalDwordsAreParsedInBase16()
    {
        var keys = await ReadKeysAsync(Device("DEV_56A0"));

        var installDrvTypes = keys.Where(k => k.RegistryEntry.ValueEntryName == "InstallDrvType");
        // This device matches two InstallDrvType entries, which must convert to 0 and 1 in that
        // order.
        Assert.Equal([0, 1], installDrvTypes.Select(k => RegistryKeysParser.ConvertToRegistryKeyObject(k.RegistryEntry)));
    }

    [Fact]
    public async Task ADeviceTheInfDoesNotSupportGetsNoKeys()
    {
        // A device ID absent from the inf yields an empty sequence, not an error.
        Assert.Empty(await ReadKeysAsync(Device("DEV_1234")));
    }
}
