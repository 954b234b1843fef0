using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections;

/// <summary>
/// The service-install section named by an AddService directive.
/// </summary>
public class ServiceInstallSection
{
	private readonly SectionBase _sectionBase;
	private string? _sectionName;

	public ServiceInstallSection(SectionBase sectionBase, InfFileInfoSet infFileInfo)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;
}
