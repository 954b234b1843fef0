/*
 * Contract that returns a device's add-registry keys as RegistryKeyBundle items built from a
 * DriverDataBundle.
 */
using Installer.Core.Models;

namespace Installer.Core.Services.RegistryKeysServices
{
    public interface IInfFileRegistryKeyReader
    {
        IEnumerable<RegistryKeyBundle> ReadAddRegistryKeysForDevice(DriverDataBundle driverDataBundle);
    }
}
