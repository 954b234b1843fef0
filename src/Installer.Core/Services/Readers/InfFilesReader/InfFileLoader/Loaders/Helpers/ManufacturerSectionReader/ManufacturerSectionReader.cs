/*
 * Reads the Manufacturer section's raw data through InfFileSectionReader and builds a
 * ManufacturerSection from it, also passing the opened file to the section model.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ManufacturerSectionReader;

public class ManufacturerSectionReader : IManufacturerSectionReader
{
    public ManufacturerSection Read(InfFileInfoSet infFileInfoSet)
        => new(InfFileSectionReader.GetInfSectionData(infFileInfoSet, Globals.Constants.ManufacturerSectionName), infFileInfoSet);
}
