/*
 * A display-class device that adds two graphics traits, workstation type and integrated/discrete
 * type, to the base device fields. Both are computed by injected loaders from this device's own
 * data.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The display device.
/// </summary>
public class DisplayDevice : BaseDevice, IDevice
{
	/// <summary>
	/// Both loaders are handed this instance, so their results depend on fields the factory has
	/// already assigned; for example, the type loader builds its registry reader from this device.
	/// </summary>
	private readonly IGfxWorkstationTypeLoader _gfxWorkstationTypeLoader;
	private readonly IGfxDeviceTypeLoader _gfxDeviceTypeLoader;

	private ResettableLazy<bool?> _isWorkStationDevice => new (() => _gfxWorkstationTypeLoader.GetProperty(this), true);
	private ResettableLazy<GfxDeviceType> _gfxDeviceType => new (() => _gfxDeviceTypeLoader.GetProperty(this), true);

	public DisplayDevice(
		IGfxWorkstationTypeLoader gfxWorkstationTypeLoader,
		IGfxDeviceTypeLoader gfxDeviceTypeLoader)
	{
		_gfxWorkstationTypeLoader = gfxWorkstationTypeLoader;
		_gfxDeviceTypeLoader = gfxDeviceTypeLoader;
	}

	/// <inheritdoc cref="IDisplayDevice.IsWorkStationDevice"/>
	public virtual bool? IsWorkStationDevice => _isWorkStationDevice.Value;

	/// <inheritdoc cref="IDisplayDevice.GraphicsDeviceType"/>
	public virtual GfxDeviceType GraphicsDeviceType => _gfxDeviceType.Value;

	/// <inheritdoc cref="IDevice.SetupClassType"/>
	public virtual DeviceSetupClassType SetupClassType => DeviceSetupClassType.Display;
}
