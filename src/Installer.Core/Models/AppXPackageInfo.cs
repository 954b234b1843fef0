namespace Installer.Core.Models;

/// <summary>
/// Every package property, including the Is* and NonRemovable flags, is kept as a raw string, so
/// any of them can be filled by name through SetValue without parsing.
/// </summary>
public class AppXPackageInfo
{
    /// <summary>
    /// Backing name field.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Backing publisher field.
    /// </summary>
    public string? Publisher { get; set; }

    /// <summary>
    /// Backing architecture field.
    /// </summary>
    public string? Architecture { get; set; }

    /// <summary>
    /// Backing resource ID field.
    /// </summary>
    public string? ResourceId { get; set; }

    /// <summary>
    /// Backing version field.
    /// </summary>
    public string? Version { get; set; }

    /// <summary>
    /// Backing package full name field.
    /// </summary>
    public string? PackageFullName { get; set; }

    /// <summary>
    /// Backing install location field.
    /// </summary>
    public string? InstallLocation { get; set; }

    /// <summary>
    /// Backing is framework field.
    /// </summary>
    public string? IsFramework { get; set; }

    /// <summary>
    /// Backing package family name field.
    /// </summary>
    public string? PackageFamilyName { get; set; }

    /// <summary>
    /// Backing publisher ID field.
    /// </summary>
    public string? PublisherId { get; set; }

    /// <summary>
    /// Backing is resource package field.
    /// </summary>
    public string? IsResourcePackage { get; set; }

    /// <summary>
    /// Backing is bundle field.
    /// </summary>
    public string? IsBundle { get; set; }

    /// <summary>
    /// Backing is development mode field.
    /// </summary>
    public string? IsDevelopmentMode { get; set; }

    /// <summary>
    /// Backing non removable field.
    /// </summary>
    public string? NonRemovable { get; set; }

    /// <summary>
    /// Backing is partially staged field.
    /// </summary>
    public string? IsPartiallyStaged { get; set; }

    /// <summary>
    /// Backing signature kind field.
    /// </summary>
    public string? SignatureKind { get; set; }

    /// <summary>
    /// Backing status field.
    /// </summary>
    public string? Status { get; set; }

    /// <summary>
    /// Looks up a public property by its exact, case-sensitive name; an unknown name is silently
    /// ignored. Renaming a property quietly breaks callers that still pass the old name.
    /// </summary>
    public void SetValue(string propertyName, string? value)
    {
        typeof(AppXPackageInfo).GetProperty(propertyName)?.SetValue(this, value);
    }
}
