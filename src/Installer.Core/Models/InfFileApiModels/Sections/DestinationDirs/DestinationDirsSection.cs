namespace Installer.Core.Models.InfFileApiModels.Sections.DestinationDirs;

/// <summary>
/// The [DestinationDirs] section: where the INF file copies its files.
/// </summary>
public class DestinationDirsSection
{
	/// <summary>
	/// The DefaultDestDir key is matched ignoring case, and only the first such entry counts. A
	/// value that is not an integer also yields null.
	/// </summary>
	private readonly SectionBase _sectionBase;

	public DestinationDirsSection(SectionBase sectionBase)
	{
		_sectionBase = sectionBase;
	}

	/// <summary>
	/// The DIRID of the DefaultDestDir entry, null when the section has none.
	/// </summary>
	public int? DefaultDestDir
		=> int.TryParse(_sectionBase.Directives?
			.FirstOrDefault(d => d.Key.Equals(Globals.Constants.DefaultDestDirName, StringComparison.OrdinalIgnoreCase))?
			.Values?.ElementAtOrDefault(0), out int dirId)
			? dirId
			: null;
}
