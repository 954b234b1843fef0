/*
 * Checks that the driver-store collector finds the Intel INF files in the test driver store, and
 * that the installer collector finds the INF files of the installer folder.
 */
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.SharedLogic.Locators.DriverStoreLocator;
using Installer.SharedLogic.Locators.FileLocator;
using Installer.SharedLogic.Locators.InstallerLocator;

namespace Installer.Core.Tests;

public class DriverCollectorTests
{
    [Fact]
    public async Task FindsTheIntelInfFilesOfTheDriverStore()
    {
        var collector = new DriverStoreDriverCollector(new DriverStoreLocator(), new FileLocator(), TestData.Services().InfFileFactory);

        var infFiles = await collector.IntelInfFiles;

        Assert.Equal(
            [Path.Combine(TestData.DriverStore, "iigd_dch.inf_amd64_5333", "iigd_dch.inf"), Path.Combine(TestData.DriverStore, "iigd_ext.inf_amd64_5333", "iigd_ext.inf")],
            infFiles.Select(i => i.InfFilePath).Order(StringComparer.Ordinal));
    }

    [Fact]
    public async Task FindsTheInfFilesOfTheInstallerFolder()
    {
        // Two of the dependencies are passed as null!. Reading InstallerInfFiles succeeds without
        // them in this test.
        var collector = new InstallerDriverCollector(null!, TestData.Services().InfFileFactory, new FileLocator(), new InstallerLocator(TestData.InstallerDirectory), null!);

        var infFiles = await collector.InstallerInfFiles;

        Assert.Equal(["iigd_dch.inf", "iigd_ext.inf"], infFiles.Select(i => Path.GetFileName(i.InfFilePath)).Order(StringComparer.Ordinal));
        // Both installer INFs report the same version, 32.0.101.6078.
        Assert.All(infFiles, i => Assert.Equal(new Version(32, 0, 101, 6078), i.Version));
    }
}
