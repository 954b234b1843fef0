namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceDriverStoreLocator;

/// <summary>
/// Takes a bare .inf file name, not a path, and returns the full driver store path.
/// </summary>
public interface IDeviceDriverStoreLocator
{
    /// <summary>
    /// Locates a driver store path for specified .inf filename.
    /// </summary>
    /// <param name="deviceInfName">.inf filename</param>
    /// <returns>Full path to .inf file in driver store.</returns>
    public string Locate(string deviceInfName);
}
