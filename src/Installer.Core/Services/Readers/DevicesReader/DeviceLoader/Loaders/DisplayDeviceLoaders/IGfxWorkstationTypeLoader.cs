/*
 * Reads a workstation flag for a display device; the result is nullable, so it may give no answer.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;

public interface IGfxWorkstationTypeLoader
{
    bool? GetProperty(DisplayDevice displayDevice);
}
