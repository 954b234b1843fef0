using System.Runtime.CompilerServices;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;
using Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.AudioDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.DestinationDirsSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.GfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.InfFileDesignDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ManufacturerSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ModelsSectionsReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.VersionSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.MediaInfFileLoader.Loaders;
using Installer.Stubs;

namespace Installer.Core.Tests;

/// <summary>
/// The test data, the sample machine of stubs/SystemRoot (copied beside the tests) and the library composed as the installer composes it.
/// </summary>
internal static class TestData
{
    internal static string SystemRoot => Path.Combine(AppContext.BaseDirectory, "SystemRoot");

    internal static string DriverStore => Path.Combine(SystemRoot, "System32", "DriverStore", "FileRepository");

    internal static string InstallerDirectory => Path.Combine(AppContext.BaseDirectory, "SampleInstaller");

    internal static string PathOf(string fileName) => Path.Combine(AppContext.BaseDirectory, "Data", fileName);

    [ModuleInitializer]
    internal static void UseSampleMachine() => Environment.SetEnvironmentVariable("SystemRoot", SystemRoot);

    internal static InfFileFactory InfFileFactory()
    {
        var destinationDirsSectionReader = new DestinationDirsSectionReader();
        var baseLoader = new InfFileSectionsLoader(
            new VersionSectionReader(),
            new ManufacturerSectionReader(),
            new ModelsSectionsReader(),
            destinationDirsSectionReader,
            new InfFileDesignDefiner(destinationDirsSectionReader),
            new ManufacturerDefiner());

        return new InfFileFactory(new InfFileLoader(
            new InfFileBaseLoader([baseLoader]),
            [
                new DisplayInfFileLoader([new GfxDriverLoader(new GfxDriverDefiner(), new GfxDchPurposeDefiner())]),
                new MediaInfFileLoader([new AudioDriverLoader(new AudioDriverDefiner())])
            ]));
    }

    internal static CompatibilityValidationManager CompatibilityValidationManager()
        => new(new WindowsOsInfValidator(), new IdentifierInfValidator());
}
