/*
 * Reads details of one installed application from its registry key under the local machine hive,
 * opening the key afresh on every property read so each value reflects the registry at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Installer.Logging;
using Microsoft.Win32;

namespace Installer.Core.Models;

public class InstalledAppInfo
{
    private readonly string _registryKeyPath;
    private readonly string _cleanRegKeyPath;

    public InstalledAppInfo(string registryKeyPath)
    {
        _registryKeyPath = registryKeyPath ?? throw new ArgumentNullException(nameof(registryKeyPath));
        // The cleaned path is computed once here because every getter opens it relative to
        // Registry.LocalMachine.
        _cleanRegKeyPath = CleanRegistryKeyPath(registryKeyPath);
    }

    /// <summary>
    /// A missing display name yields an empty string rather than null, unlike the other properties.
    /// </summary>
    public string Name => GetAppProperty("DisplayName") ?? string.Empty;
    public string? Version => GetAppProperty("DisplayVersion");
    public string? Publisher => GetAppProperty("Publisher");
    public string? InstallLocation => GetAppProperty("InstallLocation");
    public string? UninstallString => GetAppProperty("UninstallString");
    public string? QuietUninstallString => GetAppProperty("QuietUninstallString");
    public string? BundleUpgradeCode => GetAppProperty("BundleUpgradeCode");
    /// <summary>
    /// Last string in the <see cref="_registryKeyPath"/> split by "\".
    /// </summary>
    public string ProductCode => _registryKeyPath.Split('\\', StringSplitOptions.RemoveEmptyEntries).Last();
    public string? InstallDate => GetAppProperty("InstallDate");

    private static string CleanRegistryKeyPath(string registryKeyPath)
    {
        // Remove the "HKEY_LOCAL_MACHINE" part to make subsequent APIs happy for not throwing "not valid path".
        if (registryKeyPath.Contains("HKEY_LOCAL_MACHINE", StringComparison.OrdinalIgnoreCase))
        {
            // Drops only the first segment, e.g. "HKEY_LOCAL_MACHINE\SOFTWARE\Vendor\App" becomes
            // "SOFTWARE\Vendor\App"; it does so whenever that text appears anywhere in the path.
            IEnumerable<string> cleanRootPath = registryKeyPath.Split('\\', StringSplitOptions.RemoveEmptyEntries).Skip(1);
            return string.Join('\\', cleanRootPath);
        }

        return registryKeyPath;
    }

    private string? GetAppProperty(string propertyName)
    {
        try
        {
            using RegistryKey? regKey = Registry.LocalMachine.OpenSubKey(_cleanRegKeyPath);
            object? propValue = regKey?.GetValue(propertyName);
            // Multi-string values are joined with commas, other non-string values such as numbers
            // are formatted with invariant culture, and a missing key or value gives null.
            string? sanitizedOutput = propValue switch
            {
                string str => str,
                string[] strings => string.Join(",", strings),
                { } other => Convert.ToString(other, CultureInfo.InvariantCulture),
                _ => null
            };

            return sanitizedOutput;
        }
        catch (Exception e)
        {
            // Any registry error is logged and the property reads as null.
            Logger.Exception(e,$"Something went wrong while getting app property. Property name = \"{propertyName ?? "NULL"}\".");
        }

        return null;
    }
}
