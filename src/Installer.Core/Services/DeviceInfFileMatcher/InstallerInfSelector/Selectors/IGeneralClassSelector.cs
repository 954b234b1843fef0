/*
 * Selects the INF files that match a device from a supplied list; unlike IClassSelector, it
 * declares no TargetInfFileType.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors;

public interface IGeneralClassSelector
{
    public ICollection<IInfFile> GetMatchingInfFilesForDevice(IDevice device, IEnumerable<IInfFile> availableInfFiles);
}
