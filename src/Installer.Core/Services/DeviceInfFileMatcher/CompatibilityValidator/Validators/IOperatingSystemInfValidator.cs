/*
 * Returns the models sections of one INF file that support the operating system; the result is a
 * collection, so there may be several.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;

public interface IOperatingSystemInfValidator
{
    public ICollection<ModelsSection> GetModelsSectionsSupportingOs(IInfFile infFile);
}
