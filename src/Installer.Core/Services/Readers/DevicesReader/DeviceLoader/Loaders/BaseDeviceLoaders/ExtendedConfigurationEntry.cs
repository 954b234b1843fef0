/*
 * Parses one extended configuration ID string into fields. The string is split on commas, and the
 * first part is split again on a colon. For example, "a.inf:ID1,Sec,D,V" gives published INF name
 * a.inf, matching device ID ID1, section Sec, date D and version V.
 */
using System;
using System.Linq;

using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.BaseDeviceLoaders
{
    public class ExtendedConfigurationEntry
    {
        public ExtendedConfigurationEntry(string rawValue)
        {
            RawValue = rawValue;
            // A null value throws ArgumentNullException out of the constructor; no other input
            // throws.
            if (RawValue is null)
            {
                throw new ArgumentNullException(nameof(rawValue));
            }

            var parts = RawValue.Split(',');
            if (parts is null)
            {
                Logger.Warning($"Extended configuration does not have valid format - \"{RawValue}\".");
                return;
            }

            var firstPartParts = parts.ElementAtOrDefault(0)?.Split(':');
            if (firstPartParts is null)
            {
                Logger.Warning($"Extended configuration does not have valid format - \"{RawValue}\".");
            }

            // ElementAtOrDefault leaves each missing field null, so "a.inf" alone sets only the
            // published INF name; comma parts beyond the fourth and text after a second colon are
            // ignored.
            PublishedOEMInfFileName = firstPartParts?.ElementAtOrDefault(0);
            MatchingDeviceId = firstPartParts?.ElementAtOrDefault(1);
            InfSection = parts.ElementAtOrDefault(1);
            InfDate = parts.ElementAtOrDefault(2);
            InfVersion = parts.ElementAtOrDefault(3);
        }

        public string RawValue { get; }

        public string PublishedOEMInfFileName { get; }

        public string MatchingDeviceId { get; }

        public string InfSection { get; }

        public string InfDate { get; }

        public string InfVersion { get; }
    }
}
