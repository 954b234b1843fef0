namespace Installer.Core.Models.InfFileApiModels.Sections;

/// <summary>
/// INF section and key names are matched against these values, so changing one changes which
/// sections and keys are found. PrefixedNumberBase is 16, the radix for numbers that carry a
/// prefix.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Backing field for prefixed number base.
    /// </summary>
    public static int PrefixedNumberBase => 16;

    /// <summary>
    /// Expected name of the version section.
    /// </summary>
    public static string VersionSectionName => "Version";

    /// <summary>
    /// Expected name of the manufacturer section.
    /// </summary>
    public static string ManufacturerSectionName => "Manufacturer";

    /// <summary>
    /// Expected name of the destination dirs section.
    /// </summary>
    public static string DestinationDirsSectionName => "DestinationDirs";

    /// <summary>
    /// Expected name of the package info section.
    /// </summary>
    public static string PackageInfoSectionName => "PackageInfo";

    /// <summary>
    /// Public expected software type key within <see cref="PackageInfoSectionName"/>.
    /// </summary>
    public static string SoftwareTypeKey => "SoftwareType";

    /// <summary>
    /// Public expected software binary key within <see cref="PackageInfoSectionName"/>.
    /// </summary>
    public static string SoftwareBinaryKey => "SoftwareBinary";

    /// <summary>
    /// Public expected software arguments within <see cref="PackageInfoSectionName"/>.
    /// </summary>
    public static string SoftwareArgumentsKey => "SoftwareArguments";

    /// <summary>
    /// Public expected software version within <see cref="PackageInfoSectionName"/>.
    /// </summary>
    public static string SoftwareVersionKey => "SoftwareVersion";

    /// <summary>
    /// Public expected software ID within <see cref="PackageInfoSectionName"/>.
    /// </summary>
    public static  string SoftwareID => "SoftwareID";

    /// <summary>
    /// Expected name of the default destination directory entry.
    /// </summary>
    public static string DefaultDestDirName => "DefaultDestDir";
}
