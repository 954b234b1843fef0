using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels;

/// <summary>
/// Represents a comparer between two INF files. Provides simple methods to compare either by date and version or only by version.
/// </summary>
public class InfFileVersionEqualityComparer : IComparer<IInfFile>, IEqualityComparer<IInfFile>
{
    /// <summary>
    /// Compares two <see cref="IInfFile"/> objects by version and date inside INF file.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns>Returns >0 number if x is newer than y. <0 if y is newer than x. 0 if they are equal.</returns>
    public int Compare([AllowNull] IInfFile x, [AllowNull] IInfFile y)
    {
        // A null INF always ranks as older. Compare(null, y) is -1 and Compare(x, null) is 1. Two
        // nulls also give -1, so Equals(null, null) is false.
        if (x == null || y == null)
        {
            Logger.Error("Cannot compare INF files. Some INF file is NULL.");
            if (x == null)
            {
                Logger.Error("Reporting current INF as older.");
                return -1;
            }

            Logger.Error("Reporting new INF as older.");
            return 1;
        }

        // Provide the newer comparison.
        DateOnly? dateX = x.VersionSection?.DriverVer?.VersionDate;
        DateOnly? dateY = y.VersionSection?.DriverVer?.VersionDate;

        // Date outranks version. For example, an INF with a later date and version 1.0 is newer
        // than one with an earlier date and version 2.0. Versions decide only when a date is
        // missing on either side or both dates are equal.
        Version xVer = x.Version;
        Version yVer = y.Version;

        // INF file misses date, so we expect the version is defined.
        if (!dateX.HasValue || !dateY.HasValue) return CompareVersion(xVer, yVer);

        // INF file has both version and date. Compare date.
        DateOnly xDate = dateX.Value;
        DateOnly yDate = dateY.Value;

        int compareResult = xDate.CompareTo(yDate);

        // Compare version if date is equal.
        if (compareResult != 0) return compareResult;

        // compareResult is 0 - date is the same, so we need to compare versions.
        return CompareVersion(xVer, yVer);
    }

    /// <summary>
    /// Null versions follow the same rule as null files: a null on the left gives -1, otherwise 1.
    /// This applies even when both are null.
    /// </summary>
    private static int CompareVersion(Version? verX, Version? verY)
    {
        // Some version is null. Report older.
        if (verX == null || verY == null)
        {
            Logger.Error("Cannot compare INF files. Date and Version are NULL.");
            if (verX == null)
            {
                Logger.Error("Reporting current INF as older.");
                return -1;
            }

            Logger.Error("Reporting new INF as older.");
            return 1;
        }

        return verX.CompareTo(verY);
    }

    /// <inheritdoc />
    public bool Equals(IInfFile? x, IInfFile? y)
    {
        // Equality means the same version, plus the same date when both dates exist. It does not
        // mean the same file, so two different INFs with identical DriverVer data compare equal.
        return Compare(x, y) == 0;
    }

    /// <inheritdoc />
    public int GetHashCode([DisallowNull] IInfFile obj)
    {
        // Objects that compare equal always have equal non-null versions, so hashing the version
        // alone stays consistent with Equals.
        return obj.Version?.GetHashCode() ?? 0;
    }
}
