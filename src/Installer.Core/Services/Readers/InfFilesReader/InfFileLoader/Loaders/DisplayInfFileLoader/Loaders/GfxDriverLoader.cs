using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.GfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader.Loaders;

/// <summary>
/// Loads whether a display INF file is a graphics driver, and its DCH purpose.
/// </summary>
public class GfxDriverLoader(IGfxDriverDefiner gfxDriverDefiner, IGfxDchPurposeDefiner gfxDchPurposeDefiner) : IDisplayLoader
{
    public void Load(DisplayInfFile displayInfFile)
    {
        displayInfFile.IsGfxDriver = gfxDriverDefiner.IsGfxDriver(displayInfFile.InfFilePath);
        displayInfFile.DchInfFilePurpose = gfxDchPurposeDefiner.Define(displayInfFile);
    }
}
