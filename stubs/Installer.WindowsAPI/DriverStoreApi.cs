// Stand-in for Installer.WindowsAPI's DriverStoreApi (unpublished installer library over SetupDiBuildDriverInfoList):
// the published INFs of the device's setup class that name one of its hardware or compatible ids.
using Installer.WindowsAPI.APIs.DeviceManagerApi;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.WindowsAPI.APIs.DriverStoreApi;

public record DriverInfo(string InfFileName);

public class DriverInfoSet(Guid classGuid) : IDisposable
{
    public ICollection<DriverInfo> CollectCompatibleDriversFromDriverStore(string? deviceInstancePath)
    {
        var device = DeviceTree.Load().First(d => string.Equals(
            d.GetProperty(nameof(DevicePropertiesRepository.DeviceInstanceId)).GetString(), deviceInstancePath, StringComparison.OrdinalIgnoreCase));
        var deviceIds = DeviceTree.Strings(device, nameof(DevicePropertiesRepository.DeviceHardwareIds))
            .Concat(DeviceTree.Strings(device, nameof(DevicePropertiesRepository.DeviceCompatibleIds)))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        return Directory.EnumerateFiles(SystemRoot.PublishedInfDirectory, "oem*.inf")
            .Where(path =>
            {
                InfDocument inf = InfDocument.Load(path);
                return Guid.TryParse(inf.Value("Version", "ClassGuid"), out Guid infClassGuid) && infClassGuid == classGuid &&
                       inf.Sections.Values.SelectMany(lines => lines).SelectMany(line => line.Fields).Any(deviceIds.Contains);
            })
            .Select(path => new DriverInfo(path))
            .ToList();
    }

    /// <summary>Nothing native is held here: the list is built on each call.</summary>
    public void Dispose() => GC.SuppressFinalize(this);
}
