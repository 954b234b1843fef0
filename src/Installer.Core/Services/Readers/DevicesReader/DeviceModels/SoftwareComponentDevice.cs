using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The software component device.
/// </summary>
public class SoftwareComponentDevice : BaseDevice, IDevice
{
	/// <inheritdoc cref="IDevice.SetupClassType"/>
	public virtual DeviceSetupClassType SetupClassType => DeviceSetupClassType.SoftwareComponent;
}
