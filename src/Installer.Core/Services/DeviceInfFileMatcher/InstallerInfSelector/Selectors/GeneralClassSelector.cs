/*
 * Selector for device classes with no dedicated selector logic: it hands every available INF file,
 * unfiltered by type or vendor, to the compatibility manager and returns its answer unchanged.
 */
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors;

/// <summary>
/// Selects the INF files that support the device.
/// </summary>
public class GeneralClassSelector(ICompatibilityValidationManager compatibilityValidationManager) : IGeneralClassSelector
{
    public ICollection<IInfFile> GetMatchingInfFilesForDevice(IDevice device, IEnumerable<IInfFile> availableInfFiles)
        => compatibilityValidationManager.SelectInfsThatSupportDevice(device, availableInfFiles);
}
