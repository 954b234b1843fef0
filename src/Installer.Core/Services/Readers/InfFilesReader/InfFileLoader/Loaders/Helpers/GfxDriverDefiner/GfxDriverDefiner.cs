/*
 * A path counts as a graphics driver when its bare file name, ignoring case, is in
 * Constants.GraphicsDriverInfFileNames.
 */
namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.GfxDriverDefiner;

public class GfxDriverDefiner : IGfxDriverDefiner
{
    public bool IsGfxDriver(string infFilePath)
        => Constants.GraphicsDriverInfFileNames.Contains(Path.GetFileName(infFilePath), StringComparer.OrdinalIgnoreCase);
}
