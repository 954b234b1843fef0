/*
 * Checks the app collectors against fixed test data: AppX packages found by a wildcard name,
 * installer versions read from an MSI or from any other file's version resource, the
 * installed-apps collector's handling of empty names and of a registry it cannot read, and the app
 * runner refusing a path that does not exist. Tests that read logged output take it from standard
 * error through StandardErrorCapture.
 */
using Installer.Core.Services.AppRunner;
using Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector.Collectors;
using Installer.Core.Services.Collectors.AppsCollector.InstalledAppsCollector;
using Installer.Core.Services.Collectors.AppsCollector.InstalledAppXPackageCollector;
using Installer.SharedLogic.GeneralHelpers.TextHelpers.VersionParser;
using Installer.WindowsAPI.APIs.MsiApi;

namespace Installer.Core.Tests;

/// <summary>
/// xunit runs the tests of one collection one after another, so standard error captured here cannot
/// mix with text written by other classes in the StandardErrorCapture collection.
/// </summary>
[Collection(nameof(StandardErrorCapture))]
public class AppsTests
{
    [Fact]
    public void FindsTheInstalledAppXPackagesByName()
    {
        var collector = new AppXPackageCollector();

        // The trailing asterisk is a wildcard, and the asserted order is the order in which
        // FindPackages returns the matches.
        var packages = collector.FindPackages("AppUp.Intel*");

        Assert.Equal(
            [("AppUp.IntelGraphicsExperience", "1.100.5536.0"), ("AppUp.IntelArcSoftware", "25.20.1607.0")],
            packages.Select(p => (p.Name, p.Version)));
        Assert.Equal(@"C:\Program Files\WindowsApps\AppUp.IntelArcSoftware_25.20.1607.0_x64__8j3eq9eme6ctt", packages.Last().InstallLocation);
        // IsAppInstalled takes a name joined to a publisher part by an underscore, and an unknown
        // one gives false.
        Assert.True(collector.IsAppInstalled("Microsoft.WindowsCalculator_8wekyb3d8bbwe"));
        Assert.False(collector.IsAppInstalled("Contoso.Missing_1a2b3c4d5e6f7"));
        // A pattern with no match gives an empty result rather than null or an exception.
        Assert.Empty(collector.FindPackages("Contoso.Missing_1a2b3c4d5e6f7"));
    }

    [Fact]
    public void CollectsTheInstallerVersionOfAComponent()
    {
        var versionParser = new VersionParser();
        var msiCollector = new MsiInstallerVersionCollector(versionParser, new MsiApi());
        // The MSI collector is the only specific collector here, and GeneralFileVersionCollector
        // reads any file that no specific collector handles.
        var collector = new AppInstallerVersionCollector([msiCollector], new GeneralFileVersionCollector(versionParser));

        Assert.Equal(new Version(2, 5, 117, 0), collector.Collect(TestData.PathOf("IntelSample.msi")));
        // Any other file: the product version of its version resource ("2.9.3+<commit>" for xunit).
        Assert.Equal(new Version(2, 9, 3), collector.Collect(typeof(FactAttribute).Assembly.Location));
    }

    [Fact]
    public void MoreThanOneCollectorForAFileGivesNoVersion()
    {
        var versionParser = new VersionParser();
        var msiCollector = new MsiInstallerVersionCollector(versionParser, new MsiApi());
        // The same MSI collector is listed twice, so two collectors both accept the MSI file.
        var collector = new AppInstallerVersionCollector([msiCollector, msiCollector], new GeneralFileVersionCollector(versionParser));

        // With more than one collector for the file, Collect gives null rather than picking one of
        // them.
        Assert.Null(collector.Collect(TestData.PathOf("IntelSample.msi")));
    }

    [Fact]
    public void InstalledAppsCollectorRejectsAnEmptyName()
    {
        var collector = new InstalledAppsCollector();

        // Both empty inputs give empty results, and each is reported in the log instead of
        // throwing.
        string log = StandardErrorCapture.Of(() =>
        {
            Assert.Empty(collector.FindAppByDisplayName(string.Empty));
            Assert.Empty(collector.FindAppByBundleUpgradeCode(string.Empty));
        });

        Assert.Contains("Display name is NULL or empty", log);
        Assert.Contains("Upgrade code is NULL or empty", log);
    }

    [Fact]
    public void InstalledAppsAreNotFoundWhereTheRegistryCannotBeRead()
    {
        // Where the registry cannot be read, the lookup logs the failure and gives an empty
        // result.
        string log = StandardErrorCapture.Of(() => Assert.Empty(new InstalledAppsCollector().FindAppByDisplayName("Intel(R) Graphics Software")));

        Assert.Contains("Something went wrong while getting all installed apps.", log);
    }

    [Fact]
    public void AppRunnerDoesNotLaunchAMissingApp()
    {
        // Run gives false for a path that does not exist, rather than throwing.
        Assert.False(new AppRunner().Run(Path.Combine(AppContext.BaseDirectory, "missing.exe")));
    }
}
