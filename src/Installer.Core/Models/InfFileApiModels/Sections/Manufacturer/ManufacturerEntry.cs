/*
 * Reads one [Manufacturer] line and finds the models sections it names in the open INF file. The
 * key is the manufacturer name, the first value is the base models section name, and the non-empty
 * later values are target decorations.
 */
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;

/// <summary>
/// A manufacturer entry: "manufacturer-name = models-section-name, target-decoration, ...".
/// </summary>
public class ManufacturerEntry
{
	private readonly DirectiveBase _directiveBase;
	private readonly InfFileInfoSet _infFileInfo;
	private ICollection<ModelsSection>? _modelsSections;

	public ManufacturerEntry(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
	{
		_directiveBase = directiveBase;
		_infFileInfo = infFileInfo;
	}

	public string ManufacturerName => _directiveBase.Key;

	public string ModelsSectionName => _directiveBase.Values?.ElementAtOrDefault(0) ?? string.Empty;

	/// <summary>
	/// Recomputed on each read; empty decorations, such as those left by a trailing comma, are
	/// dropped.
	/// </summary>
	public ICollection<string> TargetDecorations => _directiveBase.Values?.Skip(1).Where(d => d.Length > 0).ToList() ?? [];

	/// <summary>
	/// The models section of each target decoration ("models.decoration"), and the undecorated one when it exists.
	/// </summary>
	public ICollection<ModelsSection> ModelsSections => _modelsSections ??= GetModelsSections();

	private ICollection<ModelsSection> GetModelsSections()
	{
		try
		{
			// The leading null stands for the undecorated name. With base Intel and decorations
			// NTamd64 and NTx86, it checks Intel, Intel.NTamd64 and Intel.NTx86 and keeps, in that
			// order, only those the INF handle reports as existing.
			return new string?[] { null }.Concat(TargetDecorations)
				.Select(decoration => (Name: decoration is null ? ModelsSectionName : $"{ModelsSectionName}.{decoration}", Decoration: decoration))
				.Where(section => InfFileSectionReader.IsSectionExist(_infFileInfo.InfHandle, section.Name) == true)
				.Select(section => new ModelsSection(InfFileSectionReader.GetInfSectionData(_infFileInfo, section.Name), section.Decoration))
				.ToList();
		}
		catch (Exception ex)
		{
			Logger.Exception(ex, $"Something went wrong while getting models sections. Manufacturer = \"{ManufacturerName}\".");
		}

		// ModelsSections caches this empty list after a failure, so later reads do not retry.
		return [];
	}
}
