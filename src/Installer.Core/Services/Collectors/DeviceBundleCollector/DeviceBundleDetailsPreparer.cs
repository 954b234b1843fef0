/*
 * Builds a human-readable text report of device bundles for the log, nested with braces. For each
 * bundle it writes the device's name, instance path and manufacturer, then the matching
 * driver-store INFs, the INF in use, and the matching installer INFs. Each nesting level is made
 * by prefixing two spaces to every non-empty line of the inner block. The compatibility validation
 * manager supplies the models section and entry through which each INF matches the device. Any
 * error is logged and yields an empty string.
 */
using Installer.Core.Models;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector
{
    public class DeviceBundleDetailsPreparer : IDeviceBundleDetailsPreparer
    {
        private readonly ICompatibilityValidationManager _compatibilityValidationManager;

        public DeviceBundleDetailsPreparer(
            ICompatibilityValidationManager compatibilityValidationManager)
        {
            _compatibilityValidationManager = compatibilityValidationManager ?? throw new ArgumentNullException(nameof(compatibilityValidationManager));
        }
        
        public string PrepareDetailedInfoAboutDeviceBundles(IEnumerable<DeviceDataBundle> deviceBundles, string header)
        {
            try
            {
                // A null sequence throws here and is caught below, so the caller receives an empty
                // string plus a log entry.
                if (deviceBundles == null) 
                    throw new ArgumentNullException(nameof(deviceBundles));

                // With header "Devices" the output starts "\n\nDevices\n{" and a newline, then the
                // indented bundle blocks, then a closing "}".
                StringBuilder sb = new StringBuilder("\n\n" + header);
                sb.AppendLine("\n{");

                foreach (var dataBundle in deviceBundles)
                {
                    // Null bundles are skipped without any output.
                    if (dataBundle != null)
                    {
                        string logString = GetDeviceDataBundleDetailedInfo(dataBundle);
                        // Indents each bundle's lines by two spaces inside the outer braces.
                        // Because empty lines are dropped here, the blank lines left by the
                        // AppendLine calls in GetDeviceDataBundleDetailedInfo disappear.
                        logString = AddStringAtBeginningForEachLine(logString, "  ");
                        sb.Append(logString);
                    }
                }

                sb.AppendLine("}");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while preparing detailed info about devices.");
            }

            return string.Empty;
        }

        private static string GetDeviceDetailedInfo(IDevice device)
        {
            StringBuilder info = new StringBuilder();

            info.AppendLine("Device");
            info.AppendLine("{");
            info.AppendLine(CultureInfo.InvariantCulture, $"  Device name: {device.DisplayName ?? "NULL"}");
            info.AppendLine(CultureInfo.InvariantCulture, $"  Device instance path: {device.DeviceInstancePath ?? "NULL"}");
            info.AppendLine(CultureInfo.InvariantCulture, $"  Device manufacturer: {device.Manufacturer ?? "NULL"}");
            info.AppendLine("}");

            return info.ToString();
        }

        /// <summary>
        /// Splits on Environment.NewLine, drops empty lines, and writes each remaining line with
        /// the prefix and a newline. For example, "A", blank, "B" with "  " becomes "  A" and "
        /// B".
        /// </summary>
        private static string AddStringAtBeginningForEachLine(string baseStr, string addAtBeginningStr)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string s in baseStr.Split(Environment.NewLine))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    sb.AppendLine(addAtBeginningStr + s);
                }
            }
            
            return sb.ToString();
        }

        private string GetDeviceDataBundleDetailedInfo(DeviceDataBundle dataBundle)
        {
            StringBuilder info = new StringBuilder();

            string deviceInfo = GetDeviceDetailedInfo(dataBundle.Device);
            // Wraps the single in-use INF in a list so the shared formatter can print it. A null
            // INF gives an empty list, which prints as the header followed by "\"NULL\"".
            List<IInfFile> deviceDriverInUseList = dataBundle.BaseInfUsedByDevice != null ? new List<IInfFile>() { dataBundle.BaseInfUsedByDevice } : new List<IInfFile>();
            string allDriverStoreInfFilesInfo = GetInfFileDetailedInfo(dataBundle.Device, dataBundle.MatchingDriverStoreInfFiles, "All matching/supported Driver Store INF files:");
            string driverInUseInfInfo = GetInfFileDetailedInfo(dataBundle.Device, deviceDriverInUseList, "INF file in use by device:");

            // When there is no INF object but the device reports a driver store path, that raw
            // path is printed, without quotes, instead of "NULL".
            if (deviceDriverInUseList.Count == 0 && !string.IsNullOrEmpty(dataBundle.Device.DriverStoreLocationPath))
                driverInUseInfInfo = "INF file in use by device: " + dataBundle.Device.DriverStoreLocationPath;

            string allMatchingInstallerInfsInfo = GetInfFileDetailedInfo(dataBundle.Device, dataBundle.AllMatchingInstallerInfs, "All matching Installer INF files:");

            // Each section is indented one level inside the bundle's braces. Sections already end
            // with a newline, so AppendLine below adds blank lines that the caller's indenting
            // later removes.
            deviceInfo = AddStringAtBeginningForEachLine(deviceInfo, "  ");
            allDriverStoreInfFilesInfo = AddStringAtBeginningForEachLine(allDriverStoreInfFilesInfo, "  ");
            driverInUseInfInfo = AddStringAtBeginningForEachLine(driverInUseInfInfo, "  ");
            allMatchingInstallerInfsInfo = AddStringAtBeginningForEachLine(allMatchingInstallerInfsInfo, "  ");

            info.AppendLine("{");
            info.AppendLine(deviceInfo);
            info.AppendLine(allDriverStoreInfFilesInfo);
            info.AppendLine(driverInUseInfInfo);
            info.AppendLine(allMatchingInstallerInfsInfo);
            info.AppendLine("}");

            return info.ToString();
        }

        private string GetInfFileDetailedInfo(IDevice device, ICollection<IInfFile> infFiles, string header)
        {
            // An empty collection prints on one line, e.g. "INF file in use by device: \"NULL\"",
            // with no braces.
            if (infFiles.Count == 0)
            {
                return header + " " + "\"NULL\"";
            }

            StringBuilder info = new StringBuilder();

            info.AppendLine(header);
            // For each INF, the validation manager returns the models section and entry that match
            // this device. A null for either prints "NULL" for that field.
            foreach (var infFile in infFiles)
            {
                // Get matching models entry/section
                (var matchingModelsEntry, var matchingModelsSection) = _compatibilityValidationManager.MatchingModelsEntryForDeviceWithModelSection(device, infFile);

                info.AppendLine("{");
                info.AppendLine(CultureInfo.InvariantCulture, $"  INF file path: \"{infFile?.InfFilePath ?? "NULL"}\"");
                // The date is written with a fixed month/day/year pattern under the invariant
                // culture, so the log reads the same on every machine locale.
                info.AppendLine(CultureInfo.InvariantCulture, $"  INF file date: \"{(infFile?.VersionSection?.DriverVer?.VersionDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture)) ?? "NULL"}\"");
                info.AppendLine(CultureInfo.InvariantCulture, $"  INF file version: \"{infFile?.Version?.ToString() ?? "NULL"}\"");
                info.AppendLine(CultureInfo.InvariantCulture, $"  INF Models Section: \"{matchingModelsSection?.SectionName ?? "NULL"}\"");
                info.AppendLine(CultureInfo.InvariantCulture, $"  INF Models Entry: \"{matchingModelsEntry?.ToString() ?? "NULL"}\"");
                info.AppendLine("}");
            }

            return info.ToString();
        }
    }
}
