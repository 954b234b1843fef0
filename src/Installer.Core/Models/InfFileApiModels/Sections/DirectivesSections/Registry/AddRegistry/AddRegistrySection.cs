/*
 * Turns every directive of an AddReg section into an AddRegistryEntry, without filtering by key.
 * Entries are built on first read and rebuilt while empty. A failure while building is logged and
 * gives an empty list, and the next read tries again.
 */
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;

/// <summary>
/// A section named by an AddReg directive: one registry entry per line.
/// </summary>
public class AddRegistrySection
{
	private readonly SectionBase _sectionBase;

	private string? _sectionName;
	private ICollection<AddRegistryEntry> _addRegistryEntries = [];

	public AddRegistrySection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public string SectionName => _sectionName ??= _sectionBase.SectionName;

	public ICollection<AddRegistryEntry> AddRegistryEntries
	{
		get
		{
			if (_addRegistryEntries == null || _addRegistryEntries.Count == 0)
			{
				_addRegistryEntries = GetAddRegistryEntries();
			}

			return _addRegistryEntries;
		}
	}

	private ICollection<AddRegistryEntry> GetAddRegistryEntries()
	{
		try
		{
			// A null directive list gives an empty collection instead of throwing.
			return _sectionBase.Directives?.Select(dir => new AddRegistryEntry(dir)).ToList() ?? [];
		}
		catch (Exception ex)
		{
			Logger.Exception(ex, "Something went wrong while getting \"AddRegistry\" entries. Section name = \"" + (SectionName ?? "NULL") + "\".");
		}

		return [];
	}
}
