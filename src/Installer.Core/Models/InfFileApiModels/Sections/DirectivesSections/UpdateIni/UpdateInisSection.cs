/*
 * Builds a list of UpdateInisEntry objects from a section's directives, one per directive, only
 * when the list is first read.
 */
using System.Collections.Generic;
using System.Linq;

using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.UpdateIni;

public class UpdateInisSection
{
	private readonly SectionBase _sectionBase;

	private string? _sectionName;
	private ICollection<UpdateInisEntry>? _updateIniEntries = [];

	public UpdateInisSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;

	public ICollection<UpdateInisEntry>? UpdateIniEntries
	{
		get
		{
			// An empty list is treated as not yet loaded and rebuilt on each read. A null
			// Directives yields an empty list.
			if (_updateIniEntries == null || _updateIniEntries.Count == 0)
			{
				_updateIniEntries = _sectionBase.Directives?.Select(dir => new UpdateInisEntry(dir)).ToList() ?? [];
			}

			return _updateIniEntries;
		}
	}
}
