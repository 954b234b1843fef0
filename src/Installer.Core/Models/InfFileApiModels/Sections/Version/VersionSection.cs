/*
 * Looks up keys in the [Version] section, matching key names case-insensitively and taking the
 * first match.
 */
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.Version;

/// <summary>
/// The [Version] section of an INF file.
/// </summary>
public class VersionSection
{
	private readonly SectionBase _sectionBase;
	private string? _classGuid;
	private string? _catalogFile;
	private string? _provider;
	private DriverVer? _driverVer;

	public VersionSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	/// <summary>
	/// Values are joined back with commas. An absent key yields null, and it is looked up again on
	/// each read.
	/// </summary>
	public string? ClassGuid => _classGuid ??= GetDirective("ClassGuid")?.ValuesInString;

	public string? CatalogFile => _catalogFile ??= GetDirective("CatalogFile")?.ValuesInString;

	public string? Provider => _provider ??= GetDirective("Provider")?.ValuesInString;

	/// <summary>
	/// A DriverVer object is made only when the directive exists.
	/// </summary>
	public DriverVer? DriverVer => _driverVer ??= GetDirective("DriverVer") is { } directive ? new DriverVer(directive) : null;

	private DirectiveBase? GetDirective(string key)
		=> _sectionBase.Directives?.FirstOrDefault(d => d.Key.Equals(key, StringComparison.OrdinalIgnoreCase));
}
