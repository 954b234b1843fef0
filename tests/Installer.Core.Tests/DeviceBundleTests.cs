/*
 * Checks how devices are matched with INF files. A device bundle pairs a present Intel device with
 * the INF files it uses from the driver store, and with the matching INF files from the installer
 * folder. The tests also check the selector switches that narrow those INF files, the
 * platform-generation checks, and the workstation, device-type, purpose and Intel-driver checks.
 */
using Installer.Core.Example;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Tests;

public class DeviceBundleTests
{
    /// <summary>
    /// Builds the path of a file inside a package folder of the test driver store.
    /// </summary>
    private static string InDriverStore(string package, string name) => Path.Combine(TestData.DriverStore, package, name);

    [Fact]
    public async Task MatchesEachDeviceWithItsDriverStoreAndInstallerInfFiles()
    {
        // A fresh temporary installer folder gets an Old copy of the driver-store display INF,
        // plus New copies of the installer's display and extension INFs.
        string installerDirectory = Directory.CreateTempSubdirectory().FullName;
        foreach ((string folder, string source) in new[] { ("Old", InDriverStore("iigd_dch.inf_amd64_5333", "iigd_dch.inf")), ("New", Path.Combine(TestData.InstallerDirectory, "Graphics", "iigd_dch.inf")), ("New", Path.Combine(TestData.InstallerDirectory, "Graphics", "iigd_ext.inf")) })
        {
            Directory.CreateDirectory(Path.Combine(installerDirectory, folder));
            File.Copy(source, Path.Combine(installerDirectory, folder, Path.GetFileName(source)));
        }

        // The empty array gives InstallerServices no switches, and Assert.Single requires exactly
        // one device bundle.
        var bundle = Assert.Single(await new InstallerServices(installerDirectory, []).DeviceBundleCollector.IntelDevicesWithMatchingInfFiles);

        // The INFs the device uses come from the driver store, never from the installer folder.
        Assert.Equal(InDriverStore("iigd_dch.inf_amd64_5333", "iigd_dch.inf"), bundle.BaseInfUsedByDevice!.InfFilePath);
        Assert.Equal(InDriverStore("iigd_ext.inf_amd64_5333", "iigd_ext.inf"), Assert.Single(bundle.ExtensionInfsUsedByDevice).InfFilePath);
        Assert.Equal(InDriverStore("iigd_dch.inf_amd64_5333", "iigd_dch.inf"), Assert.Single(bundle.MatchingDriverStoreInfFiles).InfFilePath);
        // Both copies of iigd_dch.inf match. The New copy, from the installer folder, comes first,
        // and the Old copy, taken from the 31.0.101.5333 driver-store package, comes second.
        Assert.Equal(
            [Path.Combine(installerDirectory, "New", "iigd_dch.inf"), Path.Combine(installerDirectory, "Old", "iigd_dch.inf")],
            bundle.AllMatchingInstallerInfs.Select(i => i.InfFilePath));
        // Only the New folder holds an extension INF, so it is the only match.
        Assert.Equal(Path.Combine(installerDirectory, "New", "iigd_ext.inf"), Assert.Single(bundle.AllMatchingExtensionInfs).InfFilePath);
    }

    [Theory]
    [InlineData("-LegacyDriverOnly", 0)]
    [InlineData("-UnifiedDriverOnly", 1)]
    public async Task ACustomSelectorSwitchNarrowsTheDisplayInfFiles(string driverSwitch, int expectedInfFiles)
    {
        // With the test installer folder, -LegacyDriverOnly leaves no matching display INF and
        // -UnifiedDriverOnly leaves one.
        var bundle = Assert.Single(await TestData.Services(driverSwitch).DeviceBundleCollector.IntelDevicesWithMatchingInfFiles);

        Assert.Equal(expectedInfFiles, bundle.AllMatchingInstallerInfs.Count);
    }

    [Fact]
    public async Task TellsTheGenerationOfThePlatform()
    {
        var services = TestData.Services();

        // The async check is true, so at least one platform counts as generation 12 or newer.
        Assert.True(await services.DeviceGenerationDeterminer.IsAnyPlatformGen12OrNewerAsync());
        Assert.False(services.DeviceGenerationDeterminer.IsAnyPlatformDg2(await services.DeviceBundleCollector.IntelDevicesWithMatchingInfFiles));
        // The DG2 check is true only when devices that are not present are included.
        Assert.True(services.DeviceGenerationDeterminer.IsAnyPlatformDg2(await services.DeviceBundleCollector.IntelDevicesWithMatchingInfFilesIncludingNotPresent));
    }

    [Fact]
    public async Task TellsTheGraphicsTraits()
    {
        // Builds a display device with a single PCI hardware id that carries the given device
        // number.
        static DisplayDevice Device(string deviceId) => new(new GfxWorkstationTypeLoader(), new GfxDeviceTypeLoader())
        {
            HardwareIds = [$@"PCI\VEN_8086&DEV_{deviceId}&SUBSYS_10208086"]
        };

        // The hardware id alone decides the workstation flag, true for 56B0 and false for 56A0.
        Assert.Equal((true, false), (Device("56B0").IsWorkStationDevice, Device("56A0").IsWorkStationDevice));
        // The device type is read from the registry: where it cannot be read the device counts as integrated.
        Assert.Equal(GfxDeviceType.Integrated, Device("56A0").GraphicsDeviceType);

        var inf = Assert.IsType<DisplayInfFile>(await TestData.Services().InfFileFactory.CreateInfFileAsync(TestData.PathOf("ddinstall.inf")));
        // ddinstall.inf is parsed as a display INF, and the purpose definer classes it as
        // discrete.
        Assert.Equal(GfxDchInfFilePurpose.Discrete, new GfxDchPurposeDefiner().Define(inf));

        var definer = new IntelGfxDriverDefiner();
        // A driver counts as an Intel graphics driver only when both flags are true.
        Assert.True(definer.IsIntelGfxDriver(new DisplayInfFile { IsGfxDriver = true, IsIntelManufacturer = true }));
        Assert.False(definer.IsIntelGfxDriver(new DisplayInfFile { IsGfxDriver = true, IsIntelManufacturer = false }));
        // ddinstall.inf is a DisplayInfFile, yet it is not flagged as a graphics driver.
        Assert.False(inf.IsGfxDriver);
    }
}
