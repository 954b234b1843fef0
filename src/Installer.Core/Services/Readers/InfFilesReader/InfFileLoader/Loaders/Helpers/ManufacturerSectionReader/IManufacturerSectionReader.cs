/*
 * Reads the Manufacturer section of an INF file from its info set into a section model.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ManufacturerSectionReader;

public interface IManufacturerSectionReader
{
    ManufacturerSection Read(InfFileInfoSet infFileInfoSet);
}
