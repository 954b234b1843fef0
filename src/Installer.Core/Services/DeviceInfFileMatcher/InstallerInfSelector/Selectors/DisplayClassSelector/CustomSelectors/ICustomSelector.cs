/*
 * Optional display INF filter: ConditionToRunSelector tells whether it should run, and Select
 * narrows a sequence of display INF files.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector.CustomSelectors;

public interface ICustomSelector
{
    public bool ConditionToRunSelector { get; }
    IEnumerable<DisplayInfFile> Select(IEnumerable<DisplayInfFile> infFiles);
}
