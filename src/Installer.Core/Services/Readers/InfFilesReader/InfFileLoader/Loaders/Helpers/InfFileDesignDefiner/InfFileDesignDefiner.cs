using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.DestinationDirsSectionReader;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.InfFileDesignDefiner;

/// <summary>
/// Defines the design of an INF file by where it copies its files: a DCH driver runs from the Driver Store (DIRID 13).
/// </summary>
public class InfFileDesignDefiner(IDestinationDirsSectionReader destinationDirsSectionReader) : IInfFileDesignDefiner
{
    private const int DriverStoreDirId = 13;

    public InfFileDesignType Define(InfFileInfoSet infFileInfoSet)
        => destinationDirsSectionReader.Read(infFileInfoSet).DefaultDestDir switch
        {
            null => InfFileDesignType.Unknown,
            DriverStoreDirId => InfFileDesignType.Dch,
            _ => InfFileDesignType.Dc
        };
}
