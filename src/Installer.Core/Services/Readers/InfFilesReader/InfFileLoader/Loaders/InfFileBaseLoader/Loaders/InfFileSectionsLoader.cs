using Installer.Core.Services.Readers.Helpers.ManufacturerDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.DestinationDirsSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.InfFileDesignDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ManufacturerSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.ModelsSectionsReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.VersionSectionReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader.Loaders;

/// <summary>
/// Loads the sections every INF file has, its design type and whether Intel made it.
/// </summary>
public class InfFileSectionsLoader(
    IVersionSectionReader versionSectionReader,
    IManufacturerSectionReader manufacturerSectionReader,
    IModelsSectionsReader modelsSectionsReader,
    IDestinationDirsSectionReader destinationDirsSectionReader,
    IInfFileDesignDefiner infFileDesignDefiner,
    IManufacturerDefiner manufacturerDefiner) : IBaseLoader
{
    public void LoadProperty(InfFileBase infFile)
    {
        var infFileInfoSet = infFile.InfFileInfoSet;
        infFile.VersionSection = versionSectionReader.Read(infFileInfoSet);
        infFile.ManufacturerSection = manufacturerSectionReader.Read(infFileInfoSet);
        infFile.ModelsSections = modelsSectionsReader.Read(infFile.ManufacturerSection);
        infFile.DestinationDirsSection = destinationDirsSectionReader.Read(infFileInfoSet);
        infFile.DesignType = infFileDesignDefiner.Define(infFileInfoSet);
        infFile.IsIntelManufacturer = manufacturerDefiner.IsIntelManufacturerName(infFile.VersionSection.Provider!) ||
                                      infFile.ManufacturerSection.ManufacturerEntries.Any(e => manufacturerDefiner.IsIntelManufacturerName(e.ManufacturerName));
    }
}
