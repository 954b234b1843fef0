using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models;

/// <summary>
/// The device code side model. Contains all data strictly related to device only. It doesn't depend on the selected
/// profile or selected behaviour. It is independent on the behaviour execution flow control. Only on the flow definition.
/// Device specific flow control is done with the <see cref="BehaviourDataBundle"/> reference.
/// </summary>
public class DeviceDataBundle
{
    /// <summary>
    /// Device is the only argument checked for null; the INF collections are stored exactly as
    /// passed.
    /// </summary>
    public DeviceDataBundle(
        ICollection<IInfFile> matchingDriverStoreInfFile,
        ICollection<IInfFile> extensionInfsInUse,
        IInfFile driverInUseInf,
        IDevice device,
        ICollection<IInfFile> installerMatchingInfs,
        ICollection<IInfFile> extensionMatchingInfs)
    {
        MatchingDriverStoreInfFiles = matchingDriverStoreInfFile;
        ExtensionInfsUsedByDevice = extensionInfsInUse;
        BaseInfUsedByDevice = driverInUseInf;
        Device = device ?? throw new ArgumentNullException(nameof(device));
        AllMatchingInstallerInfs = installerMatchingInfs;
        AllMatchingExtensionInfs = extensionMatchingInfs;
    }

    /// <summary>
    /// Takes the first entry, so it relies on AllMatchingInstallerInfs being ordered with the
    /// preferred INF first. Null when that collection is empty.
    /// </summary>
    public IInfFile? BestMatchingInstallerInf => AllMatchingInstallerInfs.FirstOrDefault();
    public IInfFile? BaseInfUsedByDevice { get; }
    public ICollection<IInfFile> ExtensionInfsUsedByDevice { get; }
    public IDevice Device { get; }
    public ICollection<IInfFile> MatchingDriverStoreInfFiles { get; set; } = new List<IInfFile>();
    /// <summary>
    /// Multiples, sorted descending by version per device.
    /// </summary>
    public ICollection<IInfFile> AllMatchingInstallerInfs { get; set; } = new List<IInfFile>();

    public ICollection<IInfFile> AllMatchingExtensionInfs { get; set; } = new List<IInfFile>();
}
