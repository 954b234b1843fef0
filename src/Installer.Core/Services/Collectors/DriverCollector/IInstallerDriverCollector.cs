/*
 * Exposes the installer's own INF files as one lazily awaited collection.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

using Installer.SharedLogic.Models;

namespace Installer.Core.Services.Collectors.DriverCollector;

public interface IInstallerDriverCollector
{
    public AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; }
}
