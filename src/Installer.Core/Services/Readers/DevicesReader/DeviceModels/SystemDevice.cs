using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// The system device.
/// </summary>
public class SystemDevice : BaseDevice, IDevice
{
	/// <inheritdoc cref="IDevice.SetupClassType"/>
	public virtual DeviceSetupClassType SetupClassType => DeviceSetupClassType.System;
}
