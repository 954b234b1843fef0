/*
 * Chooses which INF files from the installer folder fit a device and returns them newest first.
 * The device's setup class picks an INF file type from a fixed map, and the first class selector
 * whose TargetInfFileType equals that type handles the device; otherwise the general selector
 * does. Extension INF files are handled apart and filtered only through the compatibility
 * validation manager. Both public methods log any failure and return an empty list instead of
 * throwing, so a caller cannot tell an error from no match.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector;

/// <summary>
/// Selects the installer INF files for a device: through the selector of the INF class of the device's setup class,
/// else through the general selector. Sorted newest first.
/// </summary>
public class InstallerInfSelector : IInstallerInfSelector
{
    /// <summary>
    /// A setup class without an entry here, such as Unknown, always goes to the general selector.
    /// </summary>
    private static readonly IDictionary<DeviceSetupClassType, Type> InfFileTypes = new Dictionary<DeviceSetupClassType, Type>
    {
        { DeviceSetupClassType.Display, typeof(DisplayInfFile) },
        { DeviceSetupClassType.Extension, typeof(ExtensionInfFile) },
        { DeviceSetupClassType.Media, typeof(MediaInfFile) },
        { DeviceSetupClassType.SoftwareComponent, typeof(SoftwareComponentInfFile) },
        { DeviceSetupClassType.System, typeof(SystemInfFile) },
        { DeviceSetupClassType.USBDevice, typeof(UsbDeviceInfFile) }
    };

    private readonly IInstallerDriverCollector _installerDriverCollector;
    private readonly IEnumerable<IClassSelector> _classSelectors;
    private readonly IGeneralClassSelector _generalClassSelector;
    private readonly ICompatibilityValidationManager _compatibilityValidationManager;

    public InstallerInfSelector(
        IInstallerDriverCollector installerDriverCollector,
        IEnumerable<IClassSelector> classSelectors,
        IGeneralClassSelector generalClassSelector,
        ICompatibilityValidationManager compatibilityValidationManager)
    {
        _installerDriverCollector = installerDriverCollector ?? throw new ArgumentNullException(nameof(installerDriverCollector));
        _classSelectors = classSelectors ?? throw new ArgumentNullException(nameof(classSelectors));
        _generalClassSelector = generalClassSelector ?? throw new ArgumentNullException(nameof(generalClassSelector));
        _compatibilityValidationManager = compatibilityValidationManager ?? throw new ArgumentNullException(nameof(compatibilityValidationManager));
    }

    public async Task<ICollection<IInfFile>> GetMatchingInfFilesForDeviceAsync(IDevice device)
    {
        try
        {
            // The ArgumentNullException thrown here is caught below, so a null device yields an
            // empty list.
            ArgumentNullException.ThrowIfNull(device);

            var installerInfFiles = await _installerDriverCollector.InstallerInfFiles;
            // For a Display device the map gives DisplayInfFile, and a class selector is used only
            // if one declares that exact type.
            var classSelector = InfFileTypes.TryGetValue(device.SetupClassType, out var infFileType)
                ? _classSelectors.FirstOrDefault(s => s.TargetInfFileType == infFileType)
                : null;

            // A null from the class selector also falls through to the general selector, but an
            // empty collection does not.
            var matchingInfFiles = classSelector?.GetMatchingInfFilesForDevice(device, installerInfFiles)
                                   ?? _generalClassSelector.GetMatchingInfFilesForDevice(device, installerInfFiles);
            return SortNewestFirst(matchingInfFiles);
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while selecting installer INF files for device. Device = \"{device?.DisplayName ?? "NULL"}\".");
        }

        return new List<IInfFile>();
    }

    public async Task<ICollection<IInfFile>> GetExtensionInfFilesForDeviceAsync(IDevice device)
    {
        try
        {
            ArgumentNullException.ThrowIfNull(device);

            // Only ExtensionInfFile entries are kept, and no class selector takes part.
            var extensionInfFiles = (await _installerDriverCollector.InstallerInfFiles).OfType<ExtensionInfFile>();
            return SortNewestFirst(_compatibilityValidationManager.SelectInfsThatSupportDevice(device, extensionInfFiles));
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while selecting installer extension INF files for device. Device = \"{device?.DisplayName ?? "NULL"}\".");
        }

        return new List<IInfFile>();
    }

    /// <summary>
    /// Orders with InfFileVersionEqualityComparer as the key comparer; descending order puts the
    /// newest version first, and a new comparer is made on each call.
    /// </summary>
    private static ICollection<IInfFile> SortNewestFirst(IEnumerable<IInfFile> infFiles)
        => infFiles.OrderByDescending(i => i, new InfFileVersionEqualityComparer()).ToList();
}
