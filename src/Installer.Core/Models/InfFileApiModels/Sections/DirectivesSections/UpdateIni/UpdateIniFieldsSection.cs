/*
 * Builds a list of UpdateIniFieldsEntry objects from a section's directives, one per directive,
 * only when the list is first read, and exposes the section name.
 */
using System.Collections.Generic;
using System.Linq;

using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.UpdateIni;

public class UpdateIniFieldsSection
{
	private readonly SectionBase _sectionBase;

	private string? _sectionName;
	private ICollection<UpdateIniFieldsEntry>? _updateIniFieldsEntries = [];

	public UpdateIniFieldsSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;

	public ICollection<UpdateIniFieldsEntry>? UpdateIniFieldsEntries
	{
		get
		{
			// An empty list counts as not yet loaded, so the list is rebuilt on every read until
			// it has entries. A null Directives gives an empty list.
			if (_updateIniFieldsEntries == null || _updateIniFieldsEntries.Count == 0)
			{
				_updateIniFieldsEntries = _sectionBase.Directives?.Select(dir => new UpdateIniFieldsEntry(dir)).Where(dir => dir != null).ToList() ?? [];
			}

			return _updateIniFieldsEntries;
		}
	}
}
