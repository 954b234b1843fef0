/*
 * Writes each reported installation status to the Windows Application event log as an Information
 * entry under the source "Installer". Any failure is logged rather than thrown.
 */
using System;
using System.Diagnostics;

using Installer.Logging;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer
{
    public class EventLogObserver : IInstallationStatusObserver
    {
        public void ReactOnInstallationStatus(string status, params string[] messageParameters)
        {
            try
            {
                // The EventLog is disposed after its single write, so nothing is held between
                // reports; an exception from writing, including one raised while the source is set
                // up, lands in the catch below.
                using (EventLog eventLog = new EventLog("Application"))
                {
                    eventLog.Source = "Installer";
                    eventLog.WriteEntry(status, EventLogEntryType.Information);
                }
            }
            catch(Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reacting on installation status in EventLog");
            }
        }
    }
}
