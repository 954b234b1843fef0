/*
 * Builds a list of BitRegistryEntry objects from a section's directives, one entry per directive,
 * only when the list is first read. A static predicate tells whether a section qualifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.BitRegistry;

public class BitRegistrySection
{
	private readonly SectionBase _sectionBase;

	private string? _sectionName;
	private ICollection<BitRegistryEntry> _bitRegistryEntries = [];

	public BitRegistrySection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	/// <summary>
	/// A section qualifies only if it has a non-empty name and at least one directive. A null
	/// Directives list makes the comparison false, so such a section is rejected.
	/// </summary>
	public static Predicate<SectionBase> Condition =>
		sec => !string.IsNullOrEmpty(sec.SectionName) && sec.Directives?.Count > 0;

	public string SectionName => _sectionName ??= _sectionBase?.SectionName;

	public ICollection<BitRegistryEntry> BitRegistryEntries
	{
		get
		{
			// An empty list counts as not yet loaded, so a section that yields no entries is
			// rebuilt on every access.
			if (_bitRegistryEntries == null || _bitRegistryEntries.Count == 0)
			{
				_bitRegistryEntries = GetBitRegistryEntries();
			}

			return _bitRegistryEntries;
		}
	}

	private ICollection<BitRegistryEntry> GetBitRegistryEntries()
	{
		try
		{
			return _sectionBase.Directives?.Select(dir => new BitRegistryEntry(dir)).Where(entry => entry != null).ToList() ?? [];
		}
		catch (Exception ex)
		{
			// The failure is logged with the section name, or "NULL", and an empty list is
			// returned.
			Logger.Exception(ex, "Something went wrong while getting \"BitRegistry\" entries. Section name = \"" + (this.SectionName ?? "NULL") +"\".");
		}

		return [];
	}
}
