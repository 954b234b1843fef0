using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.DriverCollector;
using Installer.Core.Services.DeviceInfFileMatcher.CompatibilityValidator;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.WindowsAPI.APIs.DriverStoreApi;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.DeviceInfFileMatcher.DriverStoreInfSelector;

/// <summary>
/// Resolves driver store INF paths for a device and matches them against the collector's
/// IntelInfFiles by full path, ignoring case. Every method logs its errors and returns null or an
/// empty list instead of throwing.
/// </summary>
public class DriverStoreInfFileSelector : IDriverStoreInfFileSelector
{
    private readonly IDriverStoreDriverCollector _driverStoreDriverCollector;
    private readonly ICompatibilityValidationManager _compatibilityValidationManager;

    public DriverStoreInfFileSelector(IDriverStoreDriverCollector driverStoreDriverCollector,
        ICompatibilityValidationManager compatibilityValidationManager)
    {
        _driverStoreDriverCollector = driverStoreDriverCollector;
        _compatibilityValidationManager = compatibilityValidationManager;
    }

    public async Task<IInfFile?> CollectBaseDriverInUseForDeviceAsync(IDevice device)
    {
        try
        {
            ThrowExceptionIfDeviceIsNull(device);
            // A device without a version is treated as having no installed driver. No lookup is
            // done.
            if (device.Version == null)
                return null;

            string? driverStoreLocationPath = device.DriverStoreLocationPath;
            if (driverStoreLocationPath == null)
                return null;

            return (await _driverStoreDriverCollector.IntelInfFiles)
                .FirstOrDefault(inf => inf.InfFilePath.Equals(driverStoreLocationPath, StringComparison.OrdinalIgnoreCase));
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while searching for a driver in the device's use, device: " +
                                (device?.DisplayName ?? "NULL") + ".");
        }
        return null;
    }

    public async Task<ICollection<IInfFile>> CollectExtensionDriversInUseForDeviceAsync(IDevice device)
    {
        try
        {
            ThrowExceptionIfDeviceIsNull(device);

            var intelInfFiles = await _driverStoreDriverCollector.IntelInfFiles;
            var result = new List<IInfFile>();

            foreach (var extEntry in device.ExtendedConfigurationIds)
            {
                // A missing or unresolved published OEM INF is logged and skipped, so one
                // extension does not empty the whole list.
                string? driverStoreInfPath = SetupApi.GetInfDriverStoreLocation(extEntry.PublishedOEMInfFileName);
                var extInf = intelInfFiles
                    .FirstOrDefault(inf => inf.InfFilePath.Equals(driverStoreInfPath, StringComparison.OrdinalIgnoreCase));

                if (extInf != null)
                    result.Add(extInf);

                else
                    Logger.Warning("Could not find INF for extension driver in Driver Store. " +
                                   $"Device: {device.DisplayName}, Published OEM INF: {extEntry.PublishedOEMInfFileName}");
            }

            return result;
        }
        catch (Exception e)
        {
            Logger.Exception(e,
                $"Something went wrong while searching for extension drivers in use by device - \"{device?.DisplayName ?? "NULL"}\"");
        }

        return new List<IInfFile>();
    }

    public async Task<ICollection<IInfFile>> CollectMatchingIntelDriversForDeviceAsync(IDevice device)
    {
        try
        {
            ThrowExceptionIfDeviceIsNull(device);

            var intelInfFiles = await _driverStoreDriverCollector.IntelInfFiles;

            // The path query is lazy. GetInfDriverStoreLocation runs again for every INF tested,
            // and all of it finishes in ToList before driverInfoSet is disposed.
            using var driverInfoSet = new DriverInfoSet(device.ClassGuid);
            var matchingDrivers = driverInfoSet.CollectCompatibleDriversFromDriverStore(device.DeviceInstancePath);
            var matchingInfFilesPaths = matchingDrivers
                .Select(d => SetupApi.GetInfDriverStoreLocation(d.InfFileName));

            return intelInfFiles
                .Where(i => matchingInfFilesPaths
                    .Any(p => p.Equals(i.InfFilePath, StringComparison.OrdinalIgnoreCase))).ToList();
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong during the collection of matching drivers in " +
                                "Driver Store for the device.");
        }
        return new List<IInfFile>();
    }

    private static void ThrowExceptionIfDeviceIsNull(IDevice device)
    {
        if (device == null)
            throw new ArgumentNullException(nameof(device));
    }
}
