using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader;

/// <summary>
/// Fills in an existing IInfFile rather than returning a new one.
/// </summary>
public interface IInfFileLoader
{
    /// <summary>
    /// Loads specific .inf file.
    /// </summary>
    /// <param name="infFile">Identifier of the .inf file that should be loaded.</param>
    void Load(IInfFile infFile);
}
