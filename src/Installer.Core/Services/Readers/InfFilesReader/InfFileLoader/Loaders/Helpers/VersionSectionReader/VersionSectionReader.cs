using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.VersionSectionReader;

public class VersionSectionReader : IVersionSectionReader
{
    public VersionSection Read(InfFileInfoSet infFileInfoSet)
        => new(InfFileSectionReader.GetInfSectionData(infFileInfoSet, Globals.Constants.VersionSectionName));
}
