/*
 * Builds a list of DelRegistryEntry objects from a section's directives, one entry per directive,
 * only when the list is first read. Any error while building it is logged and yields an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.DelRegistry;

/// <summary>
/// DelReg directives contain registry entry information in the form of key name, key value pairs.
/// The ValueName is an optional parameter.
/// </summary>
public class DelRegistrySection
{
	private readonly SectionBase _sectionBase;

	private string? _sectionName;
	private ICollection<DelRegistryEntry> _delRegistryEntries = [];

	public DelRegistrySection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;

	public ICollection<DelRegistryEntry> DelRegistryEntries
	{
		get
		{
			// An empty list counts as not yet loaded, so a section with no directives is re-read
			// on every access.
			if (_delRegistryEntries == null || _delRegistryEntries.Count == 0)
			{
				_delRegistryEntries = GetDelRegistryEntries();
			}

			return _delRegistryEntries;
		}
	}

	private ICollection<DelRegistryEntry> GetDelRegistryEntries()
	{
		try
		{
			// Directives is not null-checked here. If it is null, Select throws
			// ArgumentNullException, which is caught below.
			return _sectionBase.Directives.Select(dir => new DelRegistryEntry(dir)).Where(entry => entry != null).ToList() ?? [];
		}
		catch (Exception ex)
		{
			// Only the exception is logged, without the section name.
			Logger.Exception(ex);
		}

		return [];
	}
}
