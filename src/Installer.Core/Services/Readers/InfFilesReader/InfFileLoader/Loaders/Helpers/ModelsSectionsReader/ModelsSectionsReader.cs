/*
 * Flattens the models sections of every manufacturer entry into one list, keeping their order and
 * any repeats; a null manufacturer section gives an empty list rather than null.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ModelsSectionsReader;

/// <summary>
/// Reads the models sections all manufacturer entries name.
/// </summary>
public class ModelsSectionsReader : IModelsSectionsReader
{
    public ICollection<ModelsSection> Read(ManufacturerSection? manufacturerSection)
        => manufacturerSection?.ManufacturerEntries.SelectMany(entry => entry.ModelsSections).ToList() ?? [];
}
