/*
 * Checks how InfFileFactory reads INF files into models. It covers the version, manufacturer and
 * models sections of a display INF, the media INF as an audio driver, the filtering down to Intel
 * files, the design type, and the OS check on models sections. It also checks the parsing of
 * target decorations and DriverVer, and the comparer that orders INF files by date before version.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Stubs;

namespace Installer.Core.Tests;

public class InfFileFactoryTests
{
    private readonly string _displayInfPath = Path.Combine(TestData.DriverStore, "iigd_dch.inf_amd64_5333", "iigd_dch.inf");

    [Fact]
    public async Task ReadsADisplayInfIntoItsModel()
    {
        var inf = Assert.IsType<DisplayInfFile>(await TestData.Services().InfFileFactory.CreateInfFileAsync(_displayInfPath));

        // The date and version both come from the DriverVer line of the Version section.
        Assert.Equal((DeviceSetupClassType.Display, new DateOnly(2024, 3, 12), new Version(31, 0, 101, 5333)), (inf.SetupClassType, inf.Date!.Value, inf.Version));
        var manufacturer = Assert.Single(inf.ManufacturerSection.ManufacturerEntries);
        Assert.Equal("Intel Corporation", manufacturer.ManufacturerName);
        // Each models section name is the manufacturer's models name followed by its target
        // decoration.
        Assert.Equal(["IntelGfx.NTamd64.10.0...17134", "IntelGfx.NTamd64.10.0...22000"], inf.ModelsSections.Select(s => s.SectionName));
        // The build number is the last part of the section's decoration.
        Assert.Equal("22000", inf.ModelsSections.Last().TargetOsVersion!.BuildNumber);
        Assert.Equal(
            [@"PCI\VEN_8086&DEV_9A49", @"PCI\VEN_8086&DEV_56A0"],
            inf.ModelsSections.First().ModelsEntries.Select(e => e.HardwareId));
        Assert.Equal("Intel(R) Arc(TM) A770 Graphics", inf.ModelsSections.First().ModelsEntries.Last().DeviceDescription);
        // The manufacturer is Intel and the file is a graphics driver, so both flags are true.
        Assert.Equal((InfFileDesignType.Dch, GfxDchInfFilePurpose.Unified, true, true), (inf.DesignType, inf.DchInfFilePurpose, inf.IsGfxDriver, inf.IsIntelManufacturer));
    }

    [Fact]
    public async Task ReadsAMediaInfAsAnAudioDriver()
    {
        // A media INF is built as a MediaInfFile rather than a DisplayInfFile.
        var inf = Assert.IsType<MediaInfFile>(await TestData.Services().InfFileFactory.CreateInfFileAsync(TestData.PathOf("IntcDAud.inf")));

        Assert.True(inf.IsIntelAudioDriver);
    }

    [Fact]
    public async Task KeepsOnlyIntelInfFiles()
    {
        string[] paths = [_displayInfPath, TestData.PathOf("IntcDAud.inf"), TestData.PathOf("contoso.inf"), TestData.PathOf("missing.inf")];

        // Both the non-Intel contoso.inf and the path missing.inf, which does not exist, are
        // dropped without an exception, leaving only the two Intel files.
        var infFiles = await TestData.Services().InfFileFactory.CreateInfFilesFromPathsAsync(paths);

        Assert.Equal(["IntcDAud.inf", "iigd_dch.inf"], infFiles.Select(i => Path.GetFileName(i.InfFilePath)).Order(StringComparer.Ordinal));
    }

    [Theory]
    [InlineData("IntcDAud.inf", InfFileDesignType.Dc)]
    [InlineData("contoso.inf", InfFileDesignType.Unknown)]
    public async Task TheDesignTypeFollowsWhereTheInfCopiesItsFiles(string infFileName, InfFileDesignType expectedDesignType)
    {
        var inf = await TestData.Services().InfFileFactory.CreateInfFileAsync(TestData.PathOf(infFileName));

        // The result is checked through InfFileBase, where DesignType is declared.
        Assert.Equal(expectedDesignType, Assert.IsAssignableFrom<InfFileBase>(inf).DesignType);
    }

    [Fact]
    public async Task OnlyModelsSectionsForTheMachinesWindowsAreSupported()
    {
        var factory = TestData.Services().InfFileFactory;
        var validator = new WindowsOsInfValidator();

        // The display INF holds both a 17134 and a 22000 section, yet only the 22000 one is
        // returned. None of contoso.inf's sections is returned.
        var intelSections = validator.GetModelsSectionsSupportingOs(await factory.CreateInfFileAsync(_displayInfPath));
        var newerWindowsSections = validator.GetModelsSectionsSupportingOs(await factory.CreateInfFileAsync(TestData.PathOf("contoso.inf")));

        Assert.Equal("IntelGfx.NTamd64.10.0...22000", Assert.Single(intelSections).SectionName);
        Assert.Empty(newerWindowsSections);
    }

    [Theory]
    [InlineData("NTamd64.10.0.0x1.0x100.22000", "10", "0", "0x1", "22000")]
    [InlineData("NTamd64.10.0...17134", "10", "0", null, "17134")]
    [InlineData("NTx86", null, null, null, null)]
    public void TargetDecorationsGiveTheirOsVersionParts(string decoration, string? major, string? minor, string? productType, string? build)
    {
        // The parts are read in the order major, minor, product type, an unchecked fifth field,
        // then build. A part left empty comes back as null, and a decoration with only an
        // architecture gives null for every part.
        var target = new TargetOSVersion(decoration);

        Assert.Equal((major, minor, productType, build), (target.OSMajorVersion, target.OSMinorVersion, target.ProductType, target.BuildNumber));
    }

    [Fact]
    public void DriverVerGivesDateAndVersion()
    {
        // DriverVer takes a month/day/year date followed by a dotted version, so 5/1/2024 is May
        // 1.
        var driverVer = new DriverVer(new DirectiveBase("Version", "DriverVer", ["5/1/2024", "31.0.101.1"]));

        Assert.Equal((new DateOnly(2024, 5, 1), new Version(31, 0, 101, 1)), (driverVer.VersionDate, driverVer.VersionNumber));
    }

    [Fact]
    public void InfFilesCompareByDateFirstThenByVersion()
    {
        // Builds an INF with nothing in it but a DriverVer line, so the comparer sees only the
        // date and the version.
        static IInfFile Inf(string date, string version) => new DisplayInfFile
        {
            VersionSection = new VersionSection(new SectionBase("Version", [new DirectiveBase("Version", "DriverVer", [date, version])]))
        };

        var comparer = new InfFileVersionEqualityComparer();

        // The date decides first: the September INF with version 31 ranks above the March INF with
        // version 32.
        Assert.True(comparer.Compare(Inf("09/20/2024", "31.0.1.1"), Inf("03/12/2024", "32.0.1.1")) > 0);
        Assert.True(comparer.Compare(Inf("03/12/2024", "31.0.1.1"), Inf("03/12/2024", "32.0.1.1")) < 0);
        Assert.True(comparer.Equals(Inf("03/12/2024", "32.0.1.1"), Inf("03/12/2024", "32.0.1.1")));
    }
}
