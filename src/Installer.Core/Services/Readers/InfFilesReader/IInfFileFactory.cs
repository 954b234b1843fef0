using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader;

public interface IInfFileFactory
{
    /// <summary>
    /// Creates .inf file with all sections and directives, reads current status of the .inf files from store.
    /// </summary>
    /// <param name="infFilePath">Location path of the .inf file.</param>
    /// <returns>Correct instance of IInfFile.</returns>
    Task<IInfFile> CreateInfFileAsync(string infFilePath);
    /// <summary>
    /// Overload for an INF that is already opened as an InfFileInfoSet.
    /// </summary>
    Task<IInfFile> CreateInfFileAsync(InfFileInfoSet infFileInfo);
    /// <summary>
    /// Builds one IInfFile per path in the sequence.
    /// </summary>
    Task<ICollection<IInfFile>> CreateInfFilesFromPathsAsync(IEnumerable<string> infFilePaths);
}
