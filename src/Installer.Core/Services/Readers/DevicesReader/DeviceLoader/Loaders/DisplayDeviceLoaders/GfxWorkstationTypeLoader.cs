/*
 * Decides whether a display device counts as a workstation part from the four-character device IDs
 * in its hardware IDs. Returns true if any ID qualifies and false if none does. Returns null when
 * reading fails, for example on a null device or a null hardware ID list.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders
{
    public class GfxWorkstationTypeLoader : IGfxWorkstationTypeLoader
    {
        private const string DeviceIdPrefix = "DEV_";
        private const string WorkstationDeviceIdPrefix = "56B";

        public bool? GetProperty(DisplayDevice displayDevice)
        {
            try
            {
                return displayDevice.HardwareIds
                    .Select(i => ExtractDeviceId(i))
                    .Where(i => !string.IsNullOrWhiteSpace(i))
                    .ToList()
                    .Any(i => IsDeviceIdWorkstation(i));
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while loading whether device type is workstation");
            }
            return null;
        }

        private static string ExtractDeviceId(string hardwareId)
        {
            // Takes the four word characters after the first "DEV_", so
            // "PCI\VEN_XXXX&DEV_56B3&SUBSYS_0" gives 56B3; IDs without DEV_ give an empty string
            // and are filtered out. Matching is case-sensitive.
            const string pattern = @"DEV_(\w{4})";
            var match = Regex.Match(hardwareId, pattern);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return string.Empty;
        }

        private bool IsDeviceIdWorkstation(string deviceId)
        {
            // Matches when "56B" followed by a digit appears anywhere in the ID: 56B3 passes,
            // while 56C0 and 56BA fail.
            const string pattern = @"56B[0-9]";
            return Regex.IsMatch(deviceId, pattern);
        }
    }
}
