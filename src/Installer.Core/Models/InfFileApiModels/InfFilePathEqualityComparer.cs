using System;
using System.Collections.Generic;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models.InfFileApiModels;

/// <summary>
/// Simple comparer just to compare the path between <see cref="IInfFile"/> objects.
/// </summary>
public class InfFilePathEqualityComparer : IEqualityComparer<IInfFile>
{
    /// <inheritdoc />
    public bool Equals(IInfFile x, IInfFile y)
    {
        // both are null
        if (x == null && y == null) return true;
        // if either are null
        if (x == null || y == null) return false;

        // Paths compare ordinally and ignore case, so "C:\A.inf" equals "c:\a.inf".
        return x.InfFilePath.Equals(y.InfFilePath, StringComparison.OrdinalIgnoreCase);
    }

    /// <inheritdoc />
    public int GetHashCode(IInfFile obj)
    {
        // This must use the same case rule as Equals, or hash sets treat equal paths as distinct.
        // A null object hashes to -1.
        return obj != null ? obj.InfFilePath.GetHashCode(StringComparison.OrdinalIgnoreCase) : -1;
    }
}
