/*
 * Checks that DriverCertificateLocator finds a .cat file with the INF's base name in the INF's
 * folder, and gives null when that file is absent or when the INF has no catalog.
 */
using Installer.Core.Services.Locators.DriverCertificateLocator;

namespace Installer.Core.Tests;

public class DriverCertificateLocatorTests
{
    [Fact]
    public async Task FindsTheCatalogNextToTheInfFile()
    {
        // The INF is copied alone into an empty temporary folder, so at first there is no catalog
        // beside it.
        string directory = Directory.CreateTempSubdirectory().FullName;
        string infPath = Path.Combine(directory, "iigd_dch.inf");
        File.Copy(Path.Combine(TestData.InstallerDirectory, "Graphics", "iigd_dch.inf"), infPath);
        var inf = await TestData.Services().InfFileFactory.CreateInfFileAsync(infPath);
        var locator = new DriverCertificateLocator();

        Assert.Null(locator.GetDriverCertificateLocation(inf));
        // Only the file's name and location matter here, and its content is arbitrary text.
        File.WriteAllText(Path.Combine(directory, "iigd_dch.cat"), "catalog");
        Assert.Equal(Path.Combine(directory, "iigd_dch.cat"), locator.GetDriverCertificateLocation(inf));
    }

    [Fact]
    public async Task AnInfWithoutCatalogFileHasNoCatalog()
    {
        // contoso.inf has no catalog, so the locator gives null.
        var inf = await TestData.Services().InfFileFactory.CreateInfFileAsync(TestData.PathOf("contoso.inf"));

        Assert.Null(new DriverCertificateLocator().GetDriverCertificateLocation(inf));
    }
}
