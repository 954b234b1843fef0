/*
 * Registered as the loader for the Display setup class, it runs every display loader on the file
 * in enumeration order; a file that is not a DisplayInfFile is skipped with nothing loaded and no
 * error.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader.Loaders;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileLoader.Loaders.DisplayInfFileLoader;

/// <summary>
/// Runs the loaders of display INF files.
/// </summary>
public class DisplayInfFileLoader(IEnumerable<IDisplayLoader> displayLoaders) : ILoader
{
    public DeviceSetupClassType LoaderTarget => DeviceSetupClassType.Display;

    public void Load(IInfFile infFile)
    {
        if (infFile is not DisplayInfFile displayInfFile)
        {
            return;
        }

        foreach (var displayLoader in displayLoaders)
        {
            displayLoader.Load(displayInfFile);
        }
    }
}
