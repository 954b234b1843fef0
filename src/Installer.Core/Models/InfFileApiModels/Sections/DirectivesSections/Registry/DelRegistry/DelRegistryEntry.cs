/*
 * Wraps one directive and reads its values by position: root, subkey, value name, flags and value
 * sit at indexes 0 to 4. Each property reads its value from the directive on first access and
 * caches it. ToString joins them into one labelled line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.DelRegistry;

public class DelRegistryEntry
{
	private readonly DirectiveBase _directiveBase;
	private string? _regRoot;
	private string? _subKey;
	private string? _valueEntryName;
	private int? _flags;
	private string? _value;

	public DelRegistryEntry(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	/// <summary>
	/// A missing position or a null Values list gives an empty string, and that string is cached.
	/// </summary>
	public string RegRoot => _regRoot ??= _directiveBase.Values?.ElementAtOrDefault(0) ?? string.Empty;

	public string SubKey => _subKey ??= _directiveBase.Values?.ElementAtOrDefault(1) ?? string.Empty;

	public string ValueEntryName => _valueEntryName ??= _directiveBase.Values?.ElementAtOrDefault(2) ?? string.Empty;

	public int? Flags
	{
		get
		{
			if (_flags == null)
			{
				string? valueStr = _directiveBase.Values?.ElementAtOrDefault(3);

				// An empty or absent flags field returns null without caching, so the next read
				// checks the directive again.
				if (string.IsNullOrEmpty(valueStr))
				{
					return null;
				}

				// If the text is not valid in the base given by
				// Globals.Constants.PrefixedNumberBase, Convert.ToInt32 throws FormatException to
				// the caller.
				_flags = Convert.ToInt32(valueStr, Globals.Constants.PrefixedNumberBase);
			}

			return _flags;
		}
	}

	public string Value => _value ??= _directiveBase.Values?.ElementAtOrDefault(4) ?? string.Empty;

	public override string ToString()
	{
		StringBuilder sb = new();
		sb.Append("RegRootType = ");
		sb.Append(this.RegRoot ?? string.Empty);
		sb.Append(", SubKey = ");
		sb.Append(this.SubKey ?? string.Empty);
		sb.Append(", ValueEntryName = ");
		sb.Append(this.ValueEntryName ?? string.Empty);
		sb.Append(", Flags = ");
		// A null Flags is written as nothing between its label and the next comma.
		sb.Append(this.Flags?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
		sb.Append(", Value = ");
		sb.Append(this.Value ?? string.Empty);

		return sb.ToString();
	}
}
