/*
 * Pairs an operation's name with how long it took, forming one entry that PerformanceMeasurer
 * collects and prints in seconds.
 */
using System;

namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer
{
    public class OperationTime
    {
        public OperationTime(string operationName, TimeSpan operationDuration)
        {
            OperationName = operationName;
            OperationDuration = operationDuration;
        }

        public string OperationName { get; set; }

        public TimeSpan OperationDuration { get; set; }
    }
}
