/*
 * Keeps a list of named operation durations that callers fill in, then prints them as one
 * multi-line log message. Failure is reported by returning false rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using Installer.Logging;

namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer
{
    public class PerformanceMeasurer : IPerformanceMeasurer
    {
        public ICollection<OperationTime> OperationsTimes { get; } = new List<OperationTime>();

        public bool LogTimes()
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendLine();
                builder.AppendLine("Installation times:");
                builder.AppendLine("{");
                foreach (OperationTime operationTime in OperationsTimes)
                {
                    // Durations print as TotalSeconds in invariant culture, so 1.5 seconds appears
                    // as "Copy: 1.5" with a dot in any locale; a null name prints as NULL, and an
                    // empty list prints only the braces.
                    builder.AppendLine(CultureInfo.InvariantCulture, $"\t{operationTime.OperationName ?? "NULL"}: {operationTime.OperationDuration.TotalSeconds}");
                }
                builder.AppendLine("}");
                Logger.Message(builder.ToString());
                return true;
            }
            catch(Exception e)
            {
                Logger.Exception(e, $"Something went wrong while logging installation times.");
            }
            return false;
        }
    }
}
