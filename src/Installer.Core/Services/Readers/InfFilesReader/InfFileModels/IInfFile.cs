/*
 * Shape of a loaded INF file: its path, version, date, manufacturer flag, setup class and its
 * Version, Manufacturer, DestinationDirs and Models sections. Of these members, only
 * InfFileInfoSet has a setter; the rest are getters.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.DestinationDirs;
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels
{
    public interface IInfFile
    {
        DeviceSetupClassType SetupClassType { get; }

        InfFileInfoSet InfFileInfoSet { get; set; }

        bool IsIntelManufacturer { get; }
        string InfFilePath { get; }
        Version Version { get; }
        /// <summary>
        /// Nullable, so callers must handle a file that has no date.
        /// </summary>
        DateOnly? Date { get; }
        VersionSection VersionSection { get; }
        ManufacturerSection ManufacturerSection { get; }
        DestinationDirsSection DestinationDirsSection { get; }
        /// <summary>
        /// A collection because a file can hold several Models sections.
        /// </summary>
        ICollection<ModelsSection> ModelsSections { get; }
    }
}
