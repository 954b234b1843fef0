using System.Globalization;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Logging;
using Microsoft.Win32;

namespace Installer.Core.Managers.RegistryEditorOperation;

/// <summary>
/// Reads the registry values an INF file writes under the HKR key of a device.
/// </summary>
public class RegistryEditorOperationManager
{
    private readonly IDevice _device;

    public RegistryEditorOperationManager(IDevice device)
    {
        _device = device ?? throw new ArgumentNullException(nameof(device));
    }

    /// <summary>
    /// Reads the value of the entry from the device's software key (Main section) or hardware key (HW section).
    /// </summary>
    /// <returns>The registry value, null when it cannot be read.</returns>
    public object? ReadRegistryKey(AddRegistryEntry registryEntry, DDInstallSectionType ddInstallSectionType)
    {
        try
        {
            string hkrPath = ddInstallSectionType switch
            {
                DDInstallSectionType.Main => string.Format(CultureInfo.InvariantCulture, Constants.HkrControlSubPathTemplate, _device.DriverKey),
                DDInstallSectionType.HW => string.Format(CultureInfo.InvariantCulture, Constants.HkrEnumSubPathTemplate, _device.DeviceInstancePath),
                _ => throw new ArgumentException($"The HKR key of a \"{ddInstallSectionType}\" section is not known.", nameof(ddInstallSectionType))
            };
            string keyPath = string.IsNullOrEmpty(registryEntry.SubKey) ? hkrPath : $@"{hkrPath}\{registryEntry.SubKey}";

            using RegistryKey? registryKey = Registry.LocalMachine.OpenSubKey(keyPath);
            return registryKey?.GetValue(registryEntry.ValueEntryName);
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while reading registry key. Value name = \"{registryEntry?.ValueEntryName ?? "NULL"}\", Device = \"{_device.DisplayName ?? "NULL"}\".");
        }

        return null;
    }
}
