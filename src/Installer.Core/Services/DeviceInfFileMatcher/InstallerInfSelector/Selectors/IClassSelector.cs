/*
 * Per-type INF selector: TargetInfFileType names the INF class it handles, and it picks the INF
 * files from a supplied list that match a device.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors;

public interface IClassSelector
{
    /// <summary>
    /// Type of .inf file that selector matches.
    /// </summary>
    public Type TargetInfFileType { get; }
    ICollection<IInfFile> GetMatchingInfFilesForDevice(IDevice device, IEnumerable<IInfFile> availableInfFiles);
}
