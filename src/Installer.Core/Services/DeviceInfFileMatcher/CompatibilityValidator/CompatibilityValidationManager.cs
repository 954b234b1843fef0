/*
 * Narrows a set of INF files to those that can drive a given device, and finds the models entry
 * that matches it. Each check first asks the OS validator for the models sections whose target OS
 * the running system meets. It then asks the identifier validator whether any of those sections
 * holds an entry for the device's hardware IDs. SelectInfsThatSupportDevice adds a class GUID
 * pre-filter and runs the checks in parallel, while the two lookup methods return the first hit
 * instead of a yes/no. Exceptions from the validators are logged and become a negative result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;

public class CompatibilityValidationManager : ICompatibilityValidationManager
{
    private readonly IOperatingSystemInfValidator _operatingSystemValidator;
    private readonly IIdentifierInfValidator _identifierValidator;

    public CompatibilityValidationManager(IOperatingSystemInfValidator operatingSystemInfValidator,
        IIdentifierInfValidator identifierInfValidator)
    {
        _operatingSystemValidator = operatingSystemInfValidator;
        _identifierValidator = identifierInfValidator;
    }

    public ICollection<IInfFile> SelectInfsThatSupportDevice(IDevice device, IEnumerable<IInfFile> searchableList)
    {
        // ConcurrentBag takes adds from the parallel workers, so the returned list has no defined
        // order and need not follow the input order.
        var filteredList = new ConcurrentBag<IInfFile>();
        Parallel.ForEach(searchableList, inf =>
        {
            var deviceClassGuid = device.ClassGuid;
            // An INF is skipped early when it is not an extension INF, the device has a class GUID
            // and the two GUIDs differ. A device with Guid.Empty is checked against every INF, and
            // an INF with no ClassGuid is skipped for any device that has one.
            if (inf is not ExtensionInfFile && // Extension INFs don't have a class GUID
                !deviceClassGuid.Equals(Guid.Empty) &&
                !IsSameClassGuid(deviceClassGuid, inf))
                return;

            if(IsDeviceSupportedByInf(device, inf)) {
                filteredList.Add(inf);
            }
        });

        return filteredList.ToList();
    }

    public bool IsDeviceSupportedByInf(IDevice device, IInfFile infFile)
    {
        try
        {
            // Any stops at the first OS-supported section that yields an entry; an INF with no
            // such section gives false.
            return _operatingSystemValidator.GetModelsSectionsSupportingOs(infFile)
                .Any(sec => _identifierValidator.EstimateModelsEntryForDevice(device, sec) != null);
        }
        catch (Exception e) {
            Logger.Exception(e);
        }
        return false;
    }

    public ModelsEntry? MatchingModelsEntryForDevice(IDevice device, IInfFile infFile)
    {
        try {
            var modelsSectionsSupportingOs = _operatingSystemValidator.GetModelsSectionsSupportingOs(infFile);
            // Sections are tried in the order the OS validator returns them, and the first section
            // with a match decides the entry.
            foreach(var section in modelsSectionsSupportingOs) {
                var matchEntry = _identifierValidator.EstimateModelsEntryForDevice(device, section);
                if (matchEntry != null) {
                    return matchEntry;
                }
            }
        }
        catch (Exception e) {
            Logger.Exception(e);
        }

        return null;
    }
    
    /// <summary>
    /// Finds the models entry of the specified inf file that matches the device,
    /// together with the models section that holds it.
    /// </summary>
    /// <param name="device">An instance that represent
    /// the device in the PC.</param>
    /// <param name="infFile">The inf file which should be searched
    /// for an entry matching the device.</param>
    /// <returns>The matching entry and its section, or (null, null) if none matches.</returns>
    public (ModelsEntry?, ModelsSection?) MatchingModelsEntryForDeviceWithModelSection(IDevice device, IInfFile infFile)
    {
        try {
            var modelsSectionsSupportingOs = _operatingSystemValidator.GetModelsSectionsSupportingOs(infFile);
            foreach(var section in modelsSectionsSupportingOs) {
                var matchEntry = _identifierValidator.EstimateModelsEntryForDevice(device, section);
                if (matchEntry != null) {
                    return (matchEntry, section);
                }
            }
        }
        catch (Exception e) {
            Logger.Exception(e);
        }

        return (null, null);
    }
    
    private bool IsSameClassGuid(Guid deviceClassGuid, IInfFile infFile)
    {
        // A null or empty ClassGuid counts as Guid.Empty; a string that is not a valid GUID makes
        // the Guid constructor throw FormatException.
        var infFileClassGuid = string.IsNullOrEmpty(infFile.VersionSection.ClassGuid)
            ? Guid.Empty
            : new Guid(infFile.VersionSection.ClassGuid);

        return deviceClassGuid.Equals(infFileClassGuid);
    }
}
