/*
 * Wraps the [Manufacturer] section and makes one ManufacturerEntry per directive. Every entry
 * shares the INF file info that it uses to look up models sections.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;

/// <summary>
/// The [Manufacturer] section: one entry per manufacturer, each naming its models sections.
/// </summary>
public class ManufacturerSection
{
	private readonly SectionBase _sectionBase;
	private readonly InfFileInfoSet _infFileInfo;
	private ICollection<ManufacturerEntry> _manufacturerEntries = [];

	public ManufacturerSection(SectionBase sectionBase, InfFileInfoSet infFileInfo)
	{
		_sectionBase = sectionBase;
		_infFileInfo = infFileInfo;
	}

	public ICollection<ManufacturerEntry> ManufacturerEntries
	{
		get
		{
			// Rebuilt while empty, so a section without directives is scanned again on every read.
			if (_manufacturerEntries.Count == 0)
			{
				_manufacturerEntries = _sectionBase.Directives?.Select(dir => new ManufacturerEntry(dir, _infFileInfo)).ToList() ?? [];
			}

			return _manufacturerEntries;
		}
	}
}
