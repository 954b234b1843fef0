namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Property.AddProperty;

/// <summary>
/// A section named by an AddProperty directive.
/// </summary>
public class AddPropertySection
{
	private readonly SectionBase _sectionBase;
	private string? _sectionName;

	public AddPropertySection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;
}
