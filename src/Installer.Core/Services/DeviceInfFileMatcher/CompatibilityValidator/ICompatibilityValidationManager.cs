/*
 * Checks which INF files support a device. It can filter a supplied list, test a single INF, or
 * find the matching models entry, optionally paired with the models section that holds it.
 * Candidate lists are passed in, not looked up.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;

public interface ICompatibilityValidationManager
{
    ICollection<IInfFile> SelectInfsThatSupportDevice(IDevice device, IEnumerable<IInfFile> searchableList);
    bool IsDeviceSupportedByInf(IDevice device, IInfFile infFile);
    ModelsEntry MatchingModelsEntryForDevice(IDevice device, IInfFile infFile);
    (ModelsEntry, ModelsSection) MatchingModelsEntryForDeviceWithModelSection(IDevice device, IInfFile infFile);
}
