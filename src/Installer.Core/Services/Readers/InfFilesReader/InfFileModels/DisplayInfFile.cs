/*
 * Model for Display-class INF files. Ordering compares only DchInfFilePurpose, while equality and
 * hashing use InfFilePath, ignoring case, so two files can compare as 0 and still be unequal. In
 * every comparison operator, null sorts before any non-null file.
 */
using System;
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class DisplayInfFile : InfFileBase, IInfFile, IComparable<DisplayInfFile>
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.Display;
    public GfxDchInfFilePurpose DchInfFilePurpose { get; set; }
    public bool IsGfxDriver { get; set; }
    /// <summary>
    /// Any design type other than Dch counts as legacy.
    /// </summary>
    public bool IsLegacyInfFile() => DesignType != InfFileDesignType.Dch;

    #region IComparable

    public int CompareTo(DisplayInfFile other)
    {
        if (other == null)
            return 1;
        return DchInfFilePurpose.CompareTo(other.DchInfFilePurpose);
    }

    /// <summary>
    /// False for null or a non-DisplayInfFile. When this file's path is null, it equals only the
    /// same reference.
    /// </summary>
    public override bool Equals(object obj)
        => !(obj is not DisplayInfFile toCompare) && (ReferenceEquals(this, obj) ||
               (InfFilePath?.Equals(toCompare.InfFilePath, StringComparison.OrdinalIgnoreCase) ?? false));

    public override int GetHashCode()
    {
        return InfFilePath?.GetHashCode(StringComparison.OrdinalIgnoreCase) ?? 0;
    }

    public static bool operator ==(DisplayInfFile left, DisplayInfFile right)
    {
        return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
    }

    public static bool operator !=(DisplayInfFile left, DisplayInfFile right)
    {
        return !(left == right);
    }

    public static bool operator <(DisplayInfFile left, DisplayInfFile right)
    {
        // Examples: null < file is true, and null < null is false.
        return left is null ? right is not null : left.CompareTo(right) < 0;
    }

    public static bool operator <=(DisplayInfFile left, DisplayInfFile right)
    {
        return left is null || left.CompareTo(right) <= 0;
    }

    public static bool operator >(DisplayInfFile left, DisplayInfFile right)
    {
        return left is not null && left.CompareTo(right) > 0;
    }

    public static bool operator >=(DisplayInfFile left, DisplayInfFile right)
    {
        return left is null ? right is null : left.CompareTo(right) >= 0;
    }

    #endregion
}
