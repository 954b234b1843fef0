/*
 * Collects the AddReg registry entries that a driver's INF applies to a device. The compatibility
 * manager finds the Models entry matching the device, which names the install section. The main
 * DDInstall section and its ".HW" counterpart are then built, and each one's directives, sections
 * and entries are flattened into RegistryKeyBundle items tagged Main or HW. Results gather in one
 * instance list that is cleared at the start of every call, so calls on the same instance must not
 * overlap. Any failure is logged and returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.DDInstall;
using Installer.Core.Models.InfFileApiModels.Sections.DDInstall.Factory;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Logging;

namespace Installer.Core.Services.RegistryKeysServices;

public class InfFileRegistryKeyReader(ICompatibilityValidationManager compatibilityValidationManager) : IInfFileRegistryKeyReader
{
    private readonly ICompatibilityValidationManager _compatibilityValidationManager =
        compatibilityValidationManager ?? throw new ArgumentNullException(nameof(compatibilityValidationManager));

    /// <summary>
    /// Per-call buffer: filled with main-section entries first, then hardware-section entries, and
    /// copied out on return.
    /// </summary>
    private readonly List<RegistryKeyBundle> _readRegistryKeyBundles = new();

    /// <inheritdoc />
    public IEnumerable<RegistryKeyBundle> ReadAddRegistryKeysForDevice(DriverDataBundle driverDataBundle)
    {
        try
        {
            if (driverDataBundle == null)
                throw new ArgumentNullException(nameof(driverDataBundle));

            // Clears the buffer so entries from the previous call do not leak into this result.
            _readRegistryKeyBundles.Clear();

            string matchingInstallSectionName = GetMatchingInstallSectionNameForDevice(driverDataBundle);
            // If building either section throws, entries already added are discarded, because the
            // catch path returns a new empty list.
            AddMainDdInstallSectionRegistryEntries(GetMainDdInstallSection(driverDataBundle, matchingInstallSectionName));
            AddHardwareDdInstallSectionRegistryEntries(GetHardwareDdInstallSection(driverDataBundle, matchingInstallSectionName));

            return _readRegistryKeyBundles.ToList();
        }
        catch (Exception e)
        {
            string infFilePath = driverDataBundle?.InfFile.InfFilePath ?? "NULL";
            string deviceName = driverDataBundle?.Device?.DisplayName ?? "NULL";
            Logger.Exception(e, $"Something went wrong while reading AddRegistry keys for device. Device Name = \"{deviceName}\". " +
                                $"InfFilePath = \"{infFilePath}\".");
        }
        return new List<RegistryKeyBundle>();
    }

    private static DDInstallSection GetMainDdInstallSection(DriverDataBundle driverDataBundle, string mainDdInstallSectionName)
    {
        DDInstallFactory factory = new DDInstallFactory(driverDataBundle.InfFile.InfFileInfoSet);
        // The is not pattern also matches null, so a null section from the factory throws just
        // like a section of the wrong type.
        return factory.CreateDDInstallSection(mainDdInstallSectionName) is not DDInstallSection mainDdInstallSection
            ? throw new InvalidOperationException("Created section is not main DDInstall section.")
            : mainDdInstallSection;
    }

    private static DDInstallHwSection GetHardwareDdInstallSection(DriverDataBundle driverDataBundle, string mainDdInstallSectionName)
    {
        DDInstallFactory factory = new DDInstallFactory(driverDataBundle.InfFile.InfFileInfoSet);
        // string.Join calls ToString on each item. For a main section named "Foo", this gives
        // "Foo.HW".
        var ddHwSectionName = new object[] { mainDdInstallSectionName, DDInstallSectionType.HW };
        string hwDdInstallSectionName = string.Join(".", ddHwSectionName);
        return factory.CreateDDInstallSection(hwDdInstallSectionName) is not DDInstallHwSection hwDdInstallSection
            ? throw new InvalidOperationException("Created section is not main hardware DDInstall section.")
            : hwDdInstallSection;
    }

    /// <summary>
    /// Returns an empty name when there is no device or no Models entry matches it.
    /// </summary>
    private string GetMatchingInstallSectionNameForDevice(DriverDataBundle driverDataBundle)
    {
        if (driverDataBundle?.Device == null)
            return string.Empty;

        var modelsEntry = _compatibilityValidationManager.MatchingModelsEntryForDevice(driverDataBundle.Device, driverDataBundle.InfFile);
        return modelsEntry?.InstallSectionName ?? string.Empty;
    }

    private void AddMainDdInstallSectionRegistryEntries(DDInstallSection mainDdInstallSection)
    {
        // Flattens two levels. For example, two directives with one and two sections, each holding
        // three entries, yield nine bundles tagged Main.
        _readRegistryKeyBundles.AddRange(mainDdInstallSection.AddRegDirectives.SelectMany(dir => dir.AddRegistrySections
                                                                                                    .SelectMany(sec => sec.AddRegistryEntries))
                                                             .Select(ent => new RegistryKeyBundle(ent, DDInstallSectionType.Main)).ToList());
    }

    private void AddHardwareDdInstallSectionRegistryEntries(DDInstallHwSection hwDdInstallSection)
    {
        // Same flattening as for the main section, but each bundle is tagged HW.
        _readRegistryKeyBundles.AddRange(hwDdInstallSection.AddRegDirectives.SelectMany(dir => dir.AddRegistrySections
                                                                                                  .SelectMany(sec => sec.AddRegistryEntries))
                                                           .Select(ent => new RegistryKeyBundle(ent, DDInstallSectionType.HW)).ToList());
    }

}
