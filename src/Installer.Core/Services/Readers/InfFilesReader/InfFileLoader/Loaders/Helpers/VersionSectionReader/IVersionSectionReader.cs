/*
 * Contract that turns an InfFileInfoSet into a VersionSection, which callers receive as the return
 * value.
 */
using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.VersionSectionReader
{
    public interface IVersionSectionReader
    {
        VersionSection Read(InfFileInfoSet infFileInfoSet);
    }
}
