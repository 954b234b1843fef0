using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader;

/// <summary>
/// Runs every loader of the properties all INF files have.
/// </summary>
public class InfFileBaseLoader : IInfFileBaseLoader
{
    private readonly IEnumerable<IBaseLoader> _baseLoaders;

    public InfFileBaseLoader(IEnumerable<IBaseLoader> baseLoaders)
    {
        _baseLoaders = baseLoaders ?? throw new ArgumentNullException(nameof(baseLoaders));
    }

    public void Load(InfFileBase infFile)
    {
        foreach (var baseLoader in _baseLoaders)
        {
            baseLoader.LoadProperty(infFile);
        }
    }
}
