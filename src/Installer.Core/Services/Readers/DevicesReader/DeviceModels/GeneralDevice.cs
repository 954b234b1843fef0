using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The general device.
/// </summary>
public class GeneralDevice : BaseDevice, IDevice
{
	/// <inheritdoc cref="IDevice.SetupClassType"/>
	public virtual DeviceSetupClassType SetupClassType => DeviceSetupClassType.General;
}
