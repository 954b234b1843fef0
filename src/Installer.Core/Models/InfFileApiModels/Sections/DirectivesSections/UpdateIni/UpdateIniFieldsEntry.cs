/*
 * Wraps one directive and reads its values by position: INI file name, INI section name, profile
 * name, old field and new field sit at indexes 0 to 4, and flags at index 5. Each property reads
 * its value on first access and caches it.
 */
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.SharedLogic.GeneralHelpers;
using System;
using System.Linq;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.UpdateIni;

public class UpdateIniFieldsEntry
{
	private readonly DirectiveBase _directiveBase;

	private string? _iniFileName;
	private string? _iniSectionName;
	private string? _profileName;
	private string? _oldField;
	private string? _newField;
	private int? _flags;

	public UpdateIniFieldsEntry(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	/// <summary>
	/// A missing position or a null Values list gives an empty string, and that string is cached.
	/// </summary>
	public string IniFileName => _iniFileName ??= _directiveBase.Values?.ElementAtOrDefault(0) ?? string.Empty;

	public string IniSectionName => _iniSectionName ??= _directiveBase.Values?.ElementAtOrDefault(1) ?? string.Empty;

	public string ProfileName => _profileName ??= _directiveBase.Values?.ElementAtOrDefault(2) ?? string.Empty;

	public string OldField => _oldField ??= _directiveBase.Values?.ElementAtOrDefault(3) ?? string.Empty;

	public string NewField => _newField ??= _directiveBase.Values?.ElementAtOrDefault(4) ?? string.Empty;

	public int? Flags
	{
		get
		{
			if (_flags == null)
			{
				string? valueStr = _directiveBase.Values?.ElementAtOrDefault(5);

				// Only text that passes GeneralHelpers.TryParseIntNoOutput reaches the conversion.
				// Empty or rejected text returns null uncached.
				if (string.IsNullOrEmpty(valueStr) || !GeneralHelpers.TryParseIntNoOutput(valueStr))
				{
					return null;
				}

				// The conversion uses the base in Globals.Constants.PrefixedNumberBase, not the
				// check above.
				_flags = Convert.ToInt32(valueStr, Globals.Constants.PrefixedNumberBase);
			}

			return _flags;
		}
	}
}
