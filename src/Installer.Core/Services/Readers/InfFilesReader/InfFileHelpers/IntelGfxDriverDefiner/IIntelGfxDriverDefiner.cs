/*
 * Tells whether a display INF file qualifies under the IsIntelGfxDriver check.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;

public interface IIntelGfxDriverDefiner
{
    public bool IsIntelGfxDriver(DisplayInfFile displayInfFile);
}
