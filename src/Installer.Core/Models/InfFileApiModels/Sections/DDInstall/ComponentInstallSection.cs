namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

/// <summary>
/// The component-install section named by an AddComponent directive.
/// </summary>
public class ComponentInstallSection
{
	private readonly SectionBase _sectionBase;
	private string? _sectionName;

	public ComponentInstallSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;
}
