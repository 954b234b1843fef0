/*
 * Splits an AddReg line's values by position into root, subkey, value name, flags and data. Each
 * part is read lazily and cached.
 */
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;

/// <summary>
/// An AddReg line: "reg-root, [subkey], [value-entry-name], [flags], [value], [value]...".
/// </summary>
public class AddRegistryEntry
{
	private readonly DirectiveBase _directiveBase;
	private string? _regRoot;
	private string? _subKey;
	private string? _valueEntryName;
	private int? _flags;
	private ICollection<string>? _values;

	public AddRegistryEntry(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	/// <summary>
	/// Missing fields read as string.Empty and never as null.
	/// </summary>
	public string RegRoot => _regRoot ??= _directiveBase.Values?.ElementAtOrDefault(0) ?? string.Empty;

	public string SubKey => _subKey ??= _directiveBase.Values?.ElementAtOrDefault(1) ?? string.Empty;

	public string ValueEntryName => _valueEntryName ??= _directiveBase.Values?.ElementAtOrDefault(2) ?? string.Empty;

	public int? Flags
	{
		get
		{
			// An empty or missing flags field returns null without caching, so it is checked again
			// on each read; malformed text makes Convert.ToInt32 throw.
			if (_flags == null)
			{
				string? valueStr = _directiveBase.Values?.ElementAtOrDefault(3);

				if (string.IsNullOrEmpty(valueStr))
				{
					return null;
				}

				_flags = Convert.ToInt32(valueStr, Globals.Constants.PrefixedNumberBase);
			}

			return _flags;
		}
	}

	/// <summary>
	/// Everything from the fifth field on is data; for "HKR,Sub,Name,1,a,b" this is a and b.
	/// </summary>
	public ICollection<string> Values => _values ??= _directiveBase.Values?.Skip(4).ToList() ?? [];
}
