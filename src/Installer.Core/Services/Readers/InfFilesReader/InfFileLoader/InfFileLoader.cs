/*
 * Fills an INF file model in two steps. If the file derives from InfFileBase, the base loader
 * first fills the common sections; then every registered loader whose LoaderTarget equals the
 * file's SetupClassType runs, in enumeration order. Any exception, including one for a null
 * argument, is caught and logged, so callers never see a failure and may receive a partly loaded
 * file.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.InfFileBaseLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader;

/// <summary>
/// Loads the sections every INF file has, then runs the loaders of the INF file's setup class.
/// </summary>
public class InfFileLoader : IInfFileLoader
{
    private readonly IInfFileBaseLoader _infFileBaseLoader;
    private readonly IEnumerable<ILoader> _loaders;

    public InfFileLoader(IInfFileBaseLoader infFileBaseLoader, IEnumerable<ILoader> loaders)
    {
        _infFileBaseLoader = infFileBaseLoader ?? throw new ArgumentNullException(nameof(infFileBaseLoader));
        _loaders = loaders ?? throw new ArgumentNullException(nameof(loaders));
    }

    /// <inheritdoc />
    public void Load(IInfFile infFile)
    {
        try
        {
            ArgumentNullException.ThrowIfNull(infFile);

            if (infFile is InfFileBase infFileBase)
            {
                _infFileBaseLoader.Load(infFileBase);
            }

            // A loader that throws stops the loaders after it for this file.
            foreach (var loader in _loaders.Where(l => l.LoaderTarget == infFile.SetupClassType))
            {
                loader.Load(infFile);
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while loading INF file. InfFilePath = \"{infFile?.InfFilePath ?? "NULL"}\".");
        }
    }
}
