/*
 * Checks DDInstallFactory against ddinstall.inf. From one install section name it builds the main
 * section and its .HW, .Services and .Software companions, and it follows each directive to the
 * sections that directive names. These tests pin down value parsing, a named section that the file
 * does not hold, and the exceptions for unknown and empty names.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.DDInstall;
using Installer.Core.Models.InfFileApiModels.Sections.DDInstall.Factory;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Tests;

public class DDInstallFactoryTests
{
    /// <summary>
    /// xunit creates a new instance for each test, so every test gets its own factory over the same
    /// file.
    /// </summary>
    private readonly DDInstallFactory _factory = new(new InfFileInfoSet(TestData.PathOf("ddinstall.inf")));

    [Fact]
    public void ReadsTheInstallSectionsOfADeviceAndTheirDirectives()
    {
        // The asserted order is main, HW, Services, Software, and each type is matched by position
        // below.
        var sections = _factory.CreateAllDDInstallSections("iTGLD_w10_DS");

        Assert.Equal(
            [DDInstallSectionType.Main, DDInstallSectionType.HW, DDInstallSectionType.Services, DDInstallSectionType.Software],
            sections.Select(s => s.DDInstallSectionType));

        var main = Assert.IsType<DDInstallSection>(sections.First());
        // Each AddReg directive can name several sections and each section holds several entries,
        // so both levels are flattened into one list.
        var addRegEntries = main.AddRegDirectives.SelectMany(d => d.AddRegistrySections!).SelectMany(s => s!.AddRegistryEntries).ToList();
        Assert.Equal(["InstallDrvType", "Name; With Spaces", "UserModeDriverName"], addRegEntries.Select(e => e.ValueEntryName));
        Assert.Equal(0x00010001, addRegEntries[0].Flags);
        Assert.Equal(@"Display\Settings", addRegEntries[1].SubKey);
        // A value holding a comma, quotes and a percent sign comes back as a single value with
        // those characters kept.
        Assert.Equal(["a, \"quoted\" 100% value"], addRegEntries[1].Values);
        // A line listing two values gives both of them, in order.
        Assert.Equal(["igdumdim64.dll", "igd10iumd64.dll"], addRegEntries[2].Values);
        var bitReg = main.BitRegDirectives.Single().BitRegistrySections!.Single()!.BitRegistryEntries.Single();
        Assert.Equal(("FeatureTestControl", 1, "0x10"), (bitReg.ValueEntryName, bitReg.Flags, bitReg.ByteMask));

        var hw = Assert.IsType<DDInstallHwSection>(sections.ElementAt(1));
        Assert.Equal("LegacyRootDevice", hw.AddRegDirectives.Single().AddRegistrySections!.Single()!.AddRegistryEntries.Single().ValueEntryName);

        var services = Assert.IsType<DDInstallServicesSection>(sections.ElementAt(2));
        var addService = services.AddServices.Single();
        // The ServiceInstallSection is resolved from the section name that the AddService
        // directive gives.
        Assert.Equal(("igfxn", 2, "igfx_Service_Inst"), (addService.ServiceName, addService.Flags, addService.ServiceInstallSection!.SectionName));
        Assert.Equal(2, services.DelServices.Count);

        var software = Assert.IsType<DDInstallSoftwareSection>(sections.Last()).AddSoftwares.Single();
        Assert.Equal("IntelGraphicsSoftware", software.SoftwareName);
        var softwareInstall = software.SoftwareInstallSection!;
        Assert.Equal(1, softwareInstall.SoftwareType);
        // The %13% directory id is kept as written and is not expanded.
        Assert.Equal(@"%13%\IntelGraphicsSoftware.exe", softwareInstall.SoftwareBinary);
        Assert.Equal(["-install", "-quiet"], softwareInstall.SoftwareArguments!);
        // The version text is parsed into a Version.
        Assert.Equal(new Version(1, 100, 5536, 0), softwareInstall.SoftwareVersion);
    }

    [Fact]
    public void ASectionTheInfNamesButDoesNotHoldGivesNoEntries()
    {
        // CreateDDInstallSection gives only the main section, and the cast assumes it is a
        // DDInstallSection.
        var main = (DDInstallSection)_factory.CreateDDInstallSection("iTGLD_w10_DS");

        // The last AddReg directive of the main section names a section that ddinstall.inf does
        // not hold.
        var missing = main.AddRegDirectives.Last().AddRegistrySections!.Single()!;

        Assert.Equal("Missing_AddReg", missing.SectionName);
        // The missing section still comes back with its name, but with no entries rather than
        // null.
        Assert.Empty(missing.AddRegistryEntries);
    }

    [Fact]
    public void RefusesASectionTheInfDoesNotHold()
    {
        // A name the file does not hold throws InvalidOperationException, while an empty name is
        // rejected earlier with ArgumentException.
        Assert.Throws<InvalidOperationException>(() => _factory.CreateDDInstallSection("iTGLD_w10_DS.Components"));
        Assert.Throws<ArgumentException>(() => _factory.CreateDDInstallSection(string.Empty));
    }
}
