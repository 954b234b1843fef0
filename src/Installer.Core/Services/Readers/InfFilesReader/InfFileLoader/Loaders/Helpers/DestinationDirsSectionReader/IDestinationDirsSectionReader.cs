/*
 * Reads the DestinationDirs section of an INF file from its info set into a section model.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DestinationDirs;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.DestinationDirsSectionReader;

public interface IDestinationDirsSectionReader
{
    DestinationDirsSection Read(InfFileInfoSet infFileInfoSet);
}
