/*
 * Picks the models entry in one INF models section that best fits a device's hardware IDs. An
 * exact, case-insensitive match is tried first. Only if none exists does it fall back to the
 * longest entry whose hardware ID appears inside one of the device's IDs. Failed argument checks
 * and any other exception are logged and yield null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator.Validators;

public class IdentifierInfValidator : IIdentifierInfValidator
{
    /// <summary>
    /// Tries to extract models entry for a specific device
    /// </summary>
    public ModelsEntry? EstimateModelsEntryForDevice(IDevice device, ModelsSection modelsSection)
    {
        try {
            ThrowExceptionIfDeviceIsNull(device);
            ThrowExceptionIfModelSectionIsNullOrEmpty(modelsSection);

            // Example: device IDs "PCI\VEN_1&DEV_2&SUBSYS_3" and "PCI\VEN_1&DEV_2", with a single
            // entry "PCI\VEN_1&DEV_2", match exactly on the shorter ID. Had the device listed only
            // the longer ID, the exact pass would fail and the substring pass would return that
            // entry.
            return FindTheLongestSupportedIdentifier(device.HardwareIds, modelsSection.ModelsEntries) ??
                   FindTheLongestPartlySupportedIdentifier(device.HardwareIds, modelsSection.ModelsEntries);
        }
        catch (Exception e) {
            Logger.Exception(e, $"Something went wrong while estimating models section entry for " +
                                $"device = \"{device?.DisplayName ?? "NULL"}\".");
        }

        return null;
    }
    
    private static ModelsEntry? FindTheLongestSupportedIdentifier(
        IEnumerable<string> devicePciIdentifiers,
        IEnumerable<ModelsEntry> infSupportedIdentifiers)
    {
        // Both lists are sorted longest first, so the most specific device ID is tried before
        // shorter ones; OrderByDescending is stable, so equal lengths keep their input order.
        var devicePciIdentifiersSorted = devicePciIdentifiers
            .OrderByDescending(s => s.Length).ToList();

        // Entries without a hardware ID sort last as length 0 and are never matched.
        var infSwIdentifiersSorted = infSupportedIdentifiers
            .OrderByDescending(i => i.HardwareId?.Length ?? 0).ToList();

        foreach (var devicePciIdentifier in devicePciIdentifiersSorted)
        {
            foreach (var infSwIdentifier in infSwIdentifiersSorted)
            {
                if (devicePciIdentifier != null && infSwIdentifier.HardwareId != null &&
                    devicePciIdentifier.Equals(infSwIdentifier.HardwareId, StringComparison.OrdinalIgnoreCase))
                {
                    return infSwIdentifier;
                }
            }
        }

        return null;
    }

    private static ModelsEntry? FindTheLongestPartlySupportedIdentifier(
        IEnumerable<string> devicePciIdentifiers,
        IEnumerable<ModelsEntry> infSupportedIdentifiers)
    {
        return infSupportedIdentifiers
            .OrderByDescending(i => i.HardwareId?.Length ?? 0)
            .FirstOrDefault(sEnt => sEnt.HardwareId != null && 
                                    devicePciIdentifiers.Any(did => did.Contains(
                                        sEnt.HardwareId, StringComparison.OrdinalIgnoreCase)));
    }

    private static void ThrowExceptionIfDeviceIsNull(IDevice? device)
    {
        if (device == null)
            throw new ArgumentNullException(nameof(device));
    }

    private static void ThrowExceptionIfModelSectionIsNullOrEmpty(ModelsSection modelsSection) {
        // An empty section is rejected like a null one, so the caller logs it and gets null rather
        // than searching nothing.
        if (modelsSection == null || modelsSection.ModelsEntries.Count == 0) {
            throw new ArgumentException("The specified ModelsSection");
        }
    }
}
