/*
 * Formats a collection of devices into a multi-line text block for logging. The block is the
 * header, then a braced list holding one braced entry per device with its display name, version,
 * instance path and manufacturer. If anything fails, the exception is logged and an empty string
 * is returned instead of throwing.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Logging;

namespace Installer.Core.Services.Collectors.DeviceCollector;

public class DeviceDetailsPreparer : IDeviceDetailsPreparer
{
    public string PrepareDetailedInfoAboutDevices(IEnumerable<IDevice> devices, string header)
    {
        try
        {
            // A null collection is rejected here but caught below, so the caller gets an empty
            // string rather than an exception.
            if (devices == null)
            {
                throw new ArgumentNullException(nameof(devices));
            }
            var logBuilder = new StringBuilder();
            logBuilder.AppendLine();
            logBuilder.Append(header);
            logBuilder.Append('{');
            // An empty collection still produces the outer braces, with an EMPTY marker between
            // them.
            if (!devices.Any())
            {
                logBuilder.AppendLine("  EMPTY");
            }
            // Grouping by class GUID and then flattening keeps devices of the same setup class
            // next to each other, in the order each class first appears.
            foreach (var device in devices.GroupBy(c => c.ClassGuid).SelectMany(c => c))
            {
                if (device == null)
                {
                    continue;
                }
                logBuilder.AppendLine();
                logBuilder.Append("  {");
                logBuilder.AppendLine();
                // Missing properties print as NULL, so every entry keeps the same four lines.
                logBuilder.AppendLine(CultureInfo.InvariantCulture, $"    Device detected: {device.DisplayName ?? "NULL"}");
                logBuilder.AppendLine(CultureInfo.InvariantCulture, $"    Version: {device.Version ?? "NULL"}");
                logBuilder.AppendLine(CultureInfo.InvariantCulture, $"    Device Instance Path: {device.DeviceInstancePath ?? "NULL"}");
                logBuilder.AppendLine(CultureInfo.InvariantCulture, $"    Device manufacturer: {device.Manufacturer ?? "NULL"}");
                logBuilder.Append("  }");
            }
            logBuilder.Append('}');
            return logBuilder.ToString();
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while preparing detailed info about devices.");
        }
        return string.Empty;
    }
}
