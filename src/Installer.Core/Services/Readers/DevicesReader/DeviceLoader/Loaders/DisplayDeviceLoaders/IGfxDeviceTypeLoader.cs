/*
 * Determines whether a device is discrete, integrated or of unknown graphics type.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;

public interface IGfxDeviceTypeLoader
{
    GfxDeviceType GetProperty(IDevice device);
}
