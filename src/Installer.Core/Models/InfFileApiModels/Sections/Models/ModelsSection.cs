using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;

namespace Installer.Core.Models.InfFileApiModels.Sections.Models;

/// <summary>
/// A models section: one entry per supported device.
/// </summary>
public class ModelsSection
{
	private readonly SectionBase _sectionBase;
	private readonly string? _targetDecoration;
	private TargetOSVersion? _targetOsVersion;
	private ICollection<ModelsEntry> _modelsEntries = [];

	public ModelsSection(SectionBase sectionBase, string? targetDecoration)
	{
		_sectionBase = sectionBase;
		_targetDecoration = targetDecoration;
	}

	public string SectionName => _sectionBase.SectionName;

	/// <summary>
	/// The operating system the section targets, null when it is not decorated for an NT based system.
	/// </summary>
	public TargetOSVersion? TargetOsVersion
		=> _targetOsVersion ??= _targetDecoration?.StartsWith(Installer.Core.Constants.NTBasedSystem, StringComparison.OrdinalIgnoreCase) == true
			? new TargetOSVersion(_targetDecoration)
			: null;

	public ICollection<ModelsEntry> ModelsEntries
	{
		get
		{
			if (_modelsEntries.Count == 0)
			{
				_modelsEntries = _sectionBase.Directives?.Select(dir => new ModelsEntry(dir)).ToList() ?? [];
			}

			return _modelsEntries;
		}
	}
}
