/*
 * Parses a DriverVer line lazily, reading the first value as the date and the second as the
 * version.
 */
using System.Globalization;
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.Version;

/// <summary>
/// The DriverVer directive: "DriverVer = MM/dd/yyyy, w.x.y.z".
/// </summary>
public class DriverVer
{
	private readonly DirectiveBase _directiveBase;
	private DateOnly? _versionDate;
	private System.Version? _versionNumber;

	public DriverVer(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	/// <summary>
	/// Throws FormatException when the date is missing or not in month/day/year form. A failed
	/// parse is not cached, so it throws on every read.
	/// </summary>
	public DateOnly VersionDate
		=> _versionDate ??= DateOnly.ParseExact(_directiveBase.Values?.ElementAtOrDefault(0)?.Trim() ?? string.Empty, "M/d/yyyy", CultureInfo.InvariantCulture);

	/// <summary>
	/// Null when the version is missing or cannot be parsed, and then parsed again on the next
	/// read.
	/// </summary>
	public System.Version? VersionNumber
		=> _versionNumber ??= System.Version.TryParse(_directiveBase.Values?.ElementAtOrDefault(1), out var version) ? version : null;
}
