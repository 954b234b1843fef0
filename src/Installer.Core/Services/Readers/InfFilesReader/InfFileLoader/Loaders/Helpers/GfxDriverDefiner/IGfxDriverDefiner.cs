/*
 * Tells whether the INF file at a path is a graphics driver.
 */
namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.GfxDriverDefiner;

public interface IGfxDriverDefiner
{
    public bool IsGfxDriver(string infFilePath);
}
