/*
 * Builds by hand the object graph the installer library needs, so the example can call its
 * collectors without a dependency container. An INF file factory parses INF files through a base
 * loader for the shared sections and class loaders for display and media files, and both the
 * driver store and installer collectors read through that one factory. Devices come from a device
 * factory fed by CreateDevice, and the bundle collector pairs them with INF files picked from the
 * driver store and from the installer folder. One compatibility validation manager is passed to
 * every selector, the generation determiner and the registry key reader, so they all judge support
 * by the same OS and identifier rules.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DeviceCollector;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;
using Installer.Core.Services.DeviceInfFileMatcher.DriverStoreInfSelector;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector.CustomSelectors;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceDriverStoreLocator;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DevicePropertyLoader;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;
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
using Installer.Core.Services.RegistryKeysServices;
using Installer.SharedLogic.Locators.DriverStoreLocator;
using Installer.SharedLogic.Locators.FileLocator;
using Installer.SharedLogic.Locators.InstallerLocator;
using Installer.SharedLogic.Services.ArgsParserService;
using Installer.Stubs;

namespace Installer.Core.Example;

/// <summary>
/// The library's classes composed the way the installer composes them, for the installer folder and switches it is given.
/// </summary>
public class InstallerServices
{
    /// <summary>
    /// The installer folder reaches only the installer locator, and the switches reach only the
    /// argument parser that the display custom selectors read.
    /// </summary>
    public InstallerServices(string installerDirectory, IEnumerable<string> switches)
    {
        // One manufacturer definer serves both the INF sections loader and the devices collector.
        var manufacturerDefiner = new ManufacturerDefiner();
        // Shared by the graphics driver loader and the three custom selectors below.
        var gfxDchPurposeDefiner = new GfxDchPurposeDefiner();
        // Shared by the sections loader and the design definer built on it.
        var destinationDirsSectionReader = new DestinationDirsSectionReader();
        // Assigned before any collector is built, because both driver collectors receive this
        // factory. The base loader runs the sections loader, and the second list holds the loaders
        // for display and media INF files.
        InfFileFactory = new InfFileFactory(new InfFileLoader(
            new InfFileBaseLoader(
            [
                new InfFileSectionsLoader(new VersionSectionReader(), new ManufacturerSectionReader(), new ModelsSectionsReader(),
                    destinationDirsSectionReader, new InfFileDesignDefiner(destinationDirsSectionReader), manufacturerDefiner)
            ]),
            [
                new DisplayInfFileLoader([new GfxDriverLoader(new GfxDriverDefiner(), gfxDchPurposeDefiner)]),
                new MediaInfFileLoader([new AudioDriverLoader(new AudioDriverDefiner())])
            ]));

        // Built once and passed on, so the driver store selector, installer selector, generation
        // determiner and registry reader all apply the same Windows OS and identifier validators.
        CompatibilityValidationManager = new CompatibilityValidationManager(new WindowsOsInfValidator(), new IdentifierInfValidator());

        // One property getter is used by the device factory, both of its loaders and the collector
        // itself.
        var devicePropertyGetter = new DevicePropertyGetter();
        // The factory gets CreateDevice as a delegate, so the device model it fills depends on the
        // setup class of each device.
        DevicesCollector = new DevicesCollector(
            new DeviceFactory(CreateDevice, devicePropertyGetter, new DisplayNameLoader(devicePropertyGetter),
                new DeviceDriverStoreLocator(), new ExtendedConfigurationIdsLoader(devicePropertyGetter)),
            manufacturerDefiner,
            devicePropertyGetter);

        // One file locator serves both driver collectors.
        var fileLocator = new FileLocator();
        DriverStoreDriverCollector = new DriverStoreDriverCollector(new DriverStoreLocator(), fileLocator, InfFileFactory);
        // The installer's MUP file locator and secure location checker have no members the collector calls.
        InstallerDriverCollector = new InstallerDriverCollector(null!, InfFileFactory, fileLocator, new InstallerLocator(installerDirectory), null!);

        // Parses the switches that follow the installer folder on the command line.
        var argsParserService = new ArgsParserService(switches);
        // These are passed together to the display class selector, and each one is built on the
        // same parser and purpose definer.
        ICustomSelector[] customSelectors =
        [
            new LegacyInfSelector(argsParserService, gfxDchPurposeDefiner),
            new OneCoreInfSelector(argsParserService, gfxDchPurposeDefiner),
            new UnifiedInfSelector(argsParserService, gfxDchPurposeDefiner)
        ];
        // Needs DevicesCollector and both driver collectors to be assigned above. It joins each
        // device with INF files from the driver store and from the installer; installer files go
        // through the display class selector for matching devices and through the general selector
        // otherwise.
        DeviceBundleCollector = new DeviceBundleCollector(
            DevicesCollector,
            new DriverStoreInfFileSelector(DriverStoreDriverCollector, CompatibilityValidationManager),
            new InstallerInfSelector(
                InstallerDriverCollector,
                [new DisplayClassSelector(new IntelGfxDriverDefiner(), CompatibilityValidationManager, customSelectors)],
                new GeneralClassSelector(CompatibilityValidationManager),
                CompatibilityValidationManager));

        // Reads devices and installer INF files through the same collectors the bundle collector
        // uses.
        DeviceGenerationDeterminer = new DeviceGenerationDeterminer(DevicesCollector, InstallerDriverCollector, CompatibilityValidationManager);
        // Reads the AddReg keys for a pair of device and INF file; Program calls it for each
        // bundle that has a best installer INF.
        InfFileRegistryKeyReader = new InfFileRegistryKeyReader(CompatibilityValidationManager);
    }

    public InfFileFactory InfFileFactory { get; }

    public CompatibilityValidationManager CompatibilityValidationManager { get; }

    public DevicesCollector DevicesCollector { get; }

    public DriverStoreDriverCollector DriverStoreDriverCollector { get; }

    public InstallerDriverCollector InstallerDriverCollector { get; }

    public DeviceBundleCollector DeviceBundleCollector { get; }

    public DeviceGenerationDeterminer DeviceGenerationDeterminer { get; }

    public InfFileRegistryKeyReader InfFileRegistryKeyReader { get; }

    /// <summary>
    /// Device model factory handed to DeviceFactory. Display gets fresh workstation and device type
    /// loaders on every call, and any setup class not listed here, such as Extension or USBDevice,
    /// falls to GeneralDevice.
    /// </summary>
    private static IDevice CreateDevice(DeviceSetupClassType setupClassType) => setupClassType switch
    {
        DeviceSetupClassType.Display => new DisplayDevice(new GfxWorkstationTypeLoader(), new GfxDeviceTypeLoader()),
        DeviceSetupClassType.Media => new MediaDevice(),
        DeviceSetupClassType.System => new SystemDevice(),
        DeviceSetupClassType.SoftwareComponent => new SoftwareComponentDevice(),
        DeviceSetupClassType.Unknown => new UnknownDevice(),
        _ => new GeneralDevice()
    };
}
