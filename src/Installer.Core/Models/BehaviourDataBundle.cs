/*
 * Carries the devices chosen for one operation together with its operation type, and collects the
 * drivers to install or uninstall and the results produced along the way.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.WindowsAPI.Models.Results;

namespace Installer.Core.Models;

/// <summary>
/// Wrapper class for all device related data.
/// </summary>
public class BehaviourDataBundle
{
    public BehaviourDataBundle(ICollection<DeviceDataBundle> operationDeviceBundle, DeviceOperationType deviceOperationType)
    {
        // A null device collection throws at once, so later steps can iterate it without checks.
        OperationDeviceBundle = operationDeviceBundle ?? throw new ArgumentNullException(nameof(operationDeviceBundle));
        DeviceOperationType = deviceOperationType;
    }

    public ICollection<DeviceDataBundle> OperationDeviceBundle { get; }

    public DeviceOperationType DeviceOperationType { get; }

    /// <summary>
    /// Starts empty and can be replaced as a whole through its setter.
    /// </summary>
    public ICollection<DriverDataBundle> DriversToInstall { get; set; } = new List<DriverDataBundle>();

    public ICollection<DriverDataBundle> DriversToUninstall { get; set; } = new List<DriverDataBundle>();

    public ICollection<IOperationResult> OperationResults { get; set; } = new List<IOperationResult>();

}
