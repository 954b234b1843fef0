/*
 * Splits a target decoration on the configured separator and exposes selected parts by position.
 * Index 0 holds NT and the architecture, and index 4, the suite mask, is not exposed.
 */
namespace Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;

/// <summary>
/// A target decoration: NT[Architecture][.[OSMajorVersion][.[OSMinorVersion][.[ProductType][.[SuiteMask][.[BuildNumber]]]]]].
/// </summary>
public class TargetOSVersion
{
	private readonly string[] _parts;

	public TargetOSVersion(string targetDecoration)
	{
		_parts = targetDecoration.Split(Installer.Core.Constants.TargetOsVersionSeparator);
	}

	public string? OSMajorVersion => GetPart(1);

	public string? OSMinorVersion => GetPart(2);

	public string? ProductType => GetPart(3);

	public string? BuildNumber => GetPart(5);

	/// <summary>
	/// Missing or empty parts read as null.
	/// </summary>
	private string? GetPart(int index) => _parts.ElementAtOrDefault(index) is { Length: > 0 } part ? part : null;
}
