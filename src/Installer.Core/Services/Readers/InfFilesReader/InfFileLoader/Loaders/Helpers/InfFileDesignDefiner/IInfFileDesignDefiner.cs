/*
 * Classifies an INF file's design as Dc, Dch or Unknown from its info set.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.Helpers.InfFileDesignDefiner;

public interface IInfFileDesignDefiner
{
    InfFileDesignType Define(InfFileInfoSet infFileInfoSet);
}
