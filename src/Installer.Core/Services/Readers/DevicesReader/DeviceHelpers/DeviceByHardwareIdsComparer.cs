/*
 * Treats two devices as equal when their hardware ID lists match element by element in the same
 * order; null on either side gives false.
 */
using System.Collections.Generic;
using System.Linq;

using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers
{
    public class DeviceByHardwareIdsComparer : IEqualityComparer<IDevice>
    {
        public bool Equals(IDevice x, IDevice y)
        {
            if (x is null || y is null)
            {
                return false;
            }
            return x.HardwareIds.SequenceEqual(y.HardwareIds);
        }

        public int GetHashCode(IDevice obj)
        {
            if (obj?.HardwareIds is null)
            {
                return 0;
            }

            // Sorting before folding makes the hash independent of ID order: IDs B,A hash as
            // (17*31+h(A))*31+h(B). Overflow wraps in the default unchecked context.
            return obj
                .HardwareIds
                .OrderBy(id => id)
                .Aggregate(
                    seed: 17,
                    func: (hash, id) => hash * 31 + id.GetHashCode()
                    );
        }
    }
}
