/*
 * Picks the models-section entry for a device; the nullable return allows a section with no match.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;

public interface IIdentifierInfValidator
{
    ModelsEntry? EstimateModelsEntryForDevice(IDevice device, ModelsSection modelsSection);
}
