/*
 * Maps an INF name to its path in the driver store through SetupApi and returns that path only if
 * the file exists. A null name, a missing file or any exception, which is logged, gives null.
 */
using System;
using System.IO;
using Installer.Logging;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceDriverStoreLocator
{
    public class DeviceDriverStoreLocator : IDeviceDriverStoreLocator
    {
        public string Locate(string deviceInfName)
        {
            try
            {
                if (deviceInfName is null)
                {
                    return null;
                }

                var driverStoreLocation = SetupApi.GetInfDriverStoreLocation(deviceInfName);
                // File.Exists also returns false for a null or empty path, so a failed lookup
                // simply ends in null.
                if (File.Exists(driverStoreLocation))
                {
                    return driverStoreLocation;
                }
            } 
            catch(Exception e)
            {
                Logger.Exception(e, $"Something went wrong while locating device in DriverStore.");
            }
            return null;
        }
    }
}
