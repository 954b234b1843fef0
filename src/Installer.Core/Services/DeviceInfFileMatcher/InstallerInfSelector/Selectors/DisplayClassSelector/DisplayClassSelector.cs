/*
 * Chooses display INF files for a device in three stages. It keeps only the DisplayInfFile entries
 * that the Intel graphics definer accepts, then keeps those the compatibility manager says support
 * the device. The result then passes through every custom selector whose ConditionToRunSelector is
 * true, each one narrowing the previous one's output in the order the selectors are enumerated.
 */
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector.CustomSelectors;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector;

/// <summary>
/// Selects the Intel graphics INF files that support a display device, narrowed by each custom selector whose condition holds.
/// </summary>
public class DisplayClassSelector(
    IIntelGfxDriverDefiner intelGfxDriverDefiner,
    ICompatibilityValidationManager compatibilityValidationManager,
    IEnumerable<ICustomSelector> customSelectors) : IClassSelector
{
    public Type TargetInfFileType => typeof(DisplayInfFile);

    public ICollection<IInfFile> GetMatchingInfFilesForDevice(IDevice device, IEnumerable<IInfFile> availableInfFiles)
    {
        var intelGfxInfFiles = availableInfFiles.OfType<DisplayInfFile>().Where(intelGfxDriverDefiner.IsIntelGfxDriver);
        // OfType drops any returned file that is not a DisplayInfFile, so the custom selectors
        // only ever see display files.
        var matchingInfFiles = compatibilityValidationManager.SelectInfsThatSupportDevice(device, intelGfxInfFiles).OfType<DisplayInfFile>();

        foreach (var customSelector in customSelectors.Where(s => s.ConditionToRunSelector))
        {
            matchingInfFiles = customSelector.Select(matchingInfFiles);
        }

        return matchingInfFiles.ToList<IInfFile>();
    }
}
