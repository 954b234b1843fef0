/*
 * Reads the models sections that a Manufacturer section lists; the argument is nullable.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ModelsSectionsReader;

public interface IModelsSectionsReader
{
    ICollection<ModelsSection> Read(ManufacturerSection? manufacturerSection);
}
