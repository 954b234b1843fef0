using System;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models;

/// <summary>
/// Consists of the device bound to targeted driver store driver.
/// </summary>
public class DriverDataBundle
{
    /// <summary>
    /// With no device attached, the driver counts as not in use until Device is set.
    /// </summary>
    public DriverDataBundle(IInfFile infFile)
    {
        InfFile = infFile ?? throw new ArgumentNullException(nameof(infFile));
    }

    public DriverDataBundle(IDevice device, IInfFile infFile)
    {
        Device = device ?? throw new ArgumentNullException(nameof(device));
        InfFile = infFile ?? throw new ArgumentNullException(nameof(infFile));
    }

    /// <summary>
    /// Optional association with device.
    /// </summary>
    public IDevice? Device { get; set; }

    public IInfFile InfFile { get; set; }

    /// <summary>
    /// In use means only that a device is attached; clearing Device later turns this back to false.
    /// </summary>
    public bool IsDriverInUse => Device != null;
}
