/*
 * Reads the DestinationDirs section's raw data through InfFileSectionReader and wraps it in a
 * DestinationDirsSection, whose DefaultDestDir the design definer inspects.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DestinationDirs;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.DestinationDirsSectionReader;

public class DestinationDirsSectionReader : IDestinationDirsSectionReader
{
    public DestinationDirsSection Read(InfFileInfoSet infFileInfoSet)
        => new(InfFileSectionReader.GetInfSectionData(infFileInfoSet, Globals.Constants.DestinationDirsSectionName));
}
