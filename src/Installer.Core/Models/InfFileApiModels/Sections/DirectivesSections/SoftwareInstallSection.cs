/*
 * Reads software settings from one section, one directive per setting, each found by its key in
 * Globals.Constants. Each property looks up the first directive with a matching key, converts its
 * text, and caches the result on first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections;

public class SoftwareInstallSection
{
	private readonly SectionBase _sectionBase;
	private int? _softwareType;
	private string? _softwareBinary;
	private ICollection<string>? _softwareArguments;
	private System.Version? _softwareVersion;
	private string? _softwareID;

	public SoftwareInstallSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	public int? SoftwareType
	{
		get
		{
			if (_softwareType is not null)
			{
				return _softwareType;
			}

			// int.TryParse fails on a missing directive (null text) as well as on non-numeric
			// text.
			if (int.TryParse(_sectionBase.Directives.FirstOrDefault(d => d.Key.Equals(Globals.Constants.SoftwareTypeKey))?.ValuesInString, out int softwareType))
			{
				return _softwareType = softwareType;
			}

			// -1 marks a missing or unparsable type. It is cached, so later reads skip the lookup.
			return _softwareType = -1;
		}
	}

	/// <summary>
	/// A missing directive gives null, and null is not cached, so the lookup repeats on each read.
	/// </summary>
	public string? SoftwareBinary => _softwareBinary ??= _sectionBase
		.Directives.FirstOrDefault(d => d.Key.Equals(Globals.Constants.SoftwareBinaryKey))
		?.ValuesInString;

	public ICollection<string>? SoftwareArguments
	{
		get
		{
			// The lookup repeats while the cached arguments are null or empty.
			if (_softwareArguments == null || _softwareArguments.Count == 0)
			{
				_softwareArguments = _sectionBase.Directives.FirstOrDefault(d => d.Key.Equals(Globals.Constants.SoftwareArgumentsKey))?.Values;
			}

			return _softwareArguments;
		}
	}

	/// <summary>
	/// Version.TryParse needs two to four numeric parts, so "1.2.3" parses but "1" gives null. The
	/// null is looked up again on each read.
	/// </summary>
	public System.Version? SoftwareVersion => _softwareVersion ??= System.Version.TryParse(_sectionBase.Directives.FirstOrDefault(d => d.Key.Equals(Globals.Constants.SoftwareVersionKey))?.ValuesInString, out var sv) ? sv : null;

	public string? SoftwareID => _softwareID ??= _sectionBase.Directives.FirstOrDefault(d => d.Key.Equals(Globals.Constants.SoftwareID))?.ValuesInString;
}
