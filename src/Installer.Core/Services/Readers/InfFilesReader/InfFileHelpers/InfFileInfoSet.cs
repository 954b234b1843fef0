using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

/// <summary>
/// An INF file opened for reading: its path and the handle the INF functions read it through.
/// </summary>
public class InfFileInfoSet
{
    public InfFileInfoSet(string infFilePath)
    {
        InfFilePath = infFilePath ?? throw new ArgumentNullException(nameof(infFilePath));
        InfHandle = SetupApi.OpenInfFile(infFilePath);
    }

    public string InfFilePath { get; }

    public nint InfHandle { get; }
}
