/*
 * Classifies a display INF file by its graphics DCH purpose, such as integrated or unified.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;

public interface IGfxDchPurposeDefiner
{
    public GfxDchInfFilePurpose Define(DisplayInfFile infFile);
}
