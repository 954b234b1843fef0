using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The media device.
/// </summary>
public class MediaDevice : BaseDevice, IDevice
{
	/// <inheritdoc cref="IDevice.SetupClassType"/>
	public virtual DeviceSetupClassType SetupClassType => DeviceSetupClassType.Media;
}
