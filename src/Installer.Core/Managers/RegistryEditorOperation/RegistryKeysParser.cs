/*
 * Maps a parsed registry entry to a value object that fits a RegistryValueKind. The entry's flags
 * become text, ConvertFlagToRegistryValueKind picks the kind, and the entry's string values are
 * then converted for that kind. Both methods log exceptions and return a fallback instead of
 * throwing.
 */
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;
using Installer.Logging;
using Microsoft.Win32;
using System.Globalization;

namespace Installer.Core.Managers.RegistryEditorOperation;

public static class RegistryKeysParser
{
    /// <summary>
    /// Converts field to registry key hex data type and field value to registry key hex value.
    /// </summary>
    /// <param name="registryEntry">registry entry containing value type and value(s)</param>
    /// <returns>registry key hex value as object</returns>
    public static object? ConvertToRegistryKeyObject(AddRegistryEntry registryEntry)
    {
        try
        {
            // Thrown inside the try, so a null entry is logged and null is returned.
            if (registryEntry == null)
            {
                throw new ArgumentNullException(nameof(registryEntry));
            }

            // A null Flags becomes empty text, which maps to 0 and so to String.
            var flag = registryEntry.Flags?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;

            var registryValueKind = ConvertFlagToRegistryValueKind(flag);

            var values = registryEntry.Values;

            switch (registryValueKind)
            {
                case RegistryValueKind.Binary:
                {
                    // Produces one byte per value; any value that fails to convert is logged and
                    // the whole result becomes null.
                    return values.Select(b => Convert.ToByte(b, Globals.Constants.PrefixedNumberBase)).ToArray();
                }
                case RegistryValueKind.DWord:
                {
                    // Only a single value yields a DWord; zero or several values break out of the
                    // switch, and the method then returns null.
                    if (values.Count == 1)
                    {
                        // Values starting with 0x (in any case) go through the prefixed base;
                        // others parse as invariant decimal, so "42" gives 42.
                        return values.ElementAtOrDefault(0)!.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                            ? Convert.ToInt32(values.ElementAt(0), Globals.Constants.PrefixedNumberBase)
                            : int.Parse(values.ElementAtOrDefault(0)!, CultureInfo.InvariantCulture);
                    }
                    break;
                }
                case RegistryValueKind.ExpandString:
                {
                    // Values are joined with single spaces, so ["a","b"] becomes "a b"; the String
                    // case does the same.
                    return string.Join(" ", values);
                }
                case RegistryValueKind.MultiString:
                {
                    return values.ToArray();
                }
                case RegistryValueKind.String:
                {
                    return string.Join(" ", values);
                }
                // The None and Unknown kinds return a boxed false, not null.
                default:
                    return false;
            }
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }

        return null;
    }

    /// <summary>
    /// Converts flag to according registry value kind.
    /// </summary>
    /// <param name="flag">flag of the registry value</param>
    /// <returns>Registry Value Kind</returns>
    public static RegistryValueKind ConvertFlagToRegistryValueKind(string flag)
    {
        try
        {
            if (flag != null)
            {
                // Empty text maps to 0. Non-numeric text throws, is logged and yields Unknown, and
                // a null flag also yields Unknown.
                var parsedFlag = flag.Length == 0 ? 0 : int.Parse(flag, CultureInfo.InvariantCulture);
                switch (parsedFlag)
                {
                    case 1:
                        return RegistryValueKind.Binary;
                    case 65537:
                        return RegistryValueKind.DWord;
                    case 131072: // 0x20000
                        return RegistryValueKind.ExpandString;
                    case 65536:
                        return RegistryValueKind.MultiString;
                    case 131073:
                        return RegistryValueKind.None;
                    case 0:
                        return RegistryValueKind.String;
                    default:
                        return RegistryValueKind.Unknown;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }

        return RegistryValueKind.Unknown;
    }
}
