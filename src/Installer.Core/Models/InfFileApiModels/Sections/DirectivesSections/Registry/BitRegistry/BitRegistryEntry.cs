/*
 * Wraps one directive and reads its values by position: root, subkey, value name, flags, byte mask
 * and byte to modify sit at indexes 0 to 5. Each property reads its value from the directive on
 * first access and caches it. ToString joins all six into one labelled line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.BitRegistry;

public class BitRegistryEntry
{
	private readonly DirectiveBase _directiveBase;
	private string? _regRoot;
	private string? _subKey;
	private string? _valueEntryName;
	private int? _flags;
	private string? _byteMask;
	private string? _byteToModify;

	public BitRegistryEntry(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	/// <summary>
	/// A missing position or a null Values list gives an empty string, which is cached like any
	/// other value.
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

				// An absent or empty flags field is not cached, so it is looked up again on every
				// read.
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

	public string ByteMask => _byteMask ??= _directiveBase.Values?.ElementAtOrDefault(4) ?? string.Empty;

	public string ByteToModify => _byteToModify ??= _directiveBase.Values?.ElementAtOrDefault(5) ?? string.Empty;

	public override string ToString()
	{
		StringBuilder sb = new();
		sb.Append("RegRootType = ");
		sb.Append(this.RegRoot);
		sb.Append(", SubKey = ");
		sb.Append(this.SubKey);
		sb.Append(", ValueEntryName = ");
		sb.Append(this.ValueEntryName);
		sb.Append(", Flags = ");
		// A null Flags writes nothing, giving "Flags = , ByteMask = ...".
		sb.Append(this.Flags?.ToString(CultureInfo.InvariantCulture) ?? string.Empty);
		sb.Append(", ByteMask = ");
		sb.Append(this.ByteMask);
		sb.Append(", ByteToModify = ");
		sb.Append(this.ByteToModify);

		return sb.ToString();
	}
}
