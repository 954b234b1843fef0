using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.WindowsAPI.APIs.SetupApi;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

/// <summary>
/// The INF file section reader supplement class.
/// </summary>
public static class InfFileSectionReader
{
	/// <summary>
	/// Gets the section data.
	/// </summary>
	/// <param name="infInfoSet">The INF file info set.</param>
	/// <param name="sectionName">Name of the section.</param>
	/// <param name="isKeyField">if set to <c>true</c> [is key field].</param>
	/// <returns>The section base object.</returns>
	/// <exception cref="ArgumentNullException">
	/// The "sectionName" cannot be NULL or the "infInfoSet" cannot be NULL
	/// </exception>
	public static SectionBase GetInfSectionData(
		InfFileInfoSet infInfoSet,
		string sectionName,
		bool isKeyField = true)
	{
		var sectionDirectives = new List<DirectiveBase>();

		try
		{
			// These throws are caught below, so a null argument is logged and returns an empty
			// SectionBase instead of reaching the caller.
			ArgumentNullException.ThrowIfNull(sectionName);
			ArgumentNullException.ThrowIfNull(infInfoSet);

			var linesCount = SetupApi.GetLineCount(infInfoSet.InfHandle, sectionName);

			// Covers both an empty section (0) and a missing one (-1). Either way the result keeps
			// the section name but has no directives.
			if (linesCount < 1)
			{
				return new SectionBase
				{
					SectionName = sectionName,
				};
			}

			// First section line
			var infContext = SetupApi.FindFirstLine(infInfoSet.InfHandle, sectionName);
			// The first line is read here because FindFirstLine already positions the context on
			// it; the loop only handles lines after it.
			var directiveData = SetupApi.GetSectionLine(ref infContext, isKeyField);

			if (directiveData.HasValue)
			{
				var firstDirective = new DirectiveBase(
					sectionName,
					directiveData.Value.KeyOrValue,
					directiveData.Value.Values);
				sectionDirectives.Add(firstDirective);
			}

			while (SetupApi.FindNextLine(ref infContext, linesCount))
			{
				var sectionData = SetupApi.GetSectionLine(ref infContext, isKeyField);

				// Lines that yield no data are skipped, so the directive count can be lower than
				// linesCount.
				if (sectionData.HasValue)
				{
					var directive = new DirectiveBase(
						sectionName,
						sectionData.Value.KeyOrValue,
						sectionData.Value.Values);
					sectionDirectives.Add(directive);
				}
			}

			return new SectionBase
			{
				SectionName = sectionName,
				Directives = sectionDirectives,
			};
		}
		catch (Exception ex)
		{
			Logger.Exception(
				ex,
				$"Something went wrong during getting INF section data. INF file: \"{infInfoSet?.InfFilePath ?? "NULL"}\", section name: \"{sectionName}\"");
		}

		// After a failure the SectionBase has no SectionName, unlike the result for an empty
		// section.
		return new SectionBase();
	}

	/// <summary>
	/// Checks if section is empty.
	/// </summary>
	/// <param name="infHandle">The INF file handle.</param>
	/// <param name="sectionName">Name of the section.</param>
	/// <returns>
	/// The information whether section is empty or not.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// The "sectionName" cannot be NULL
	/// </exception>
	public static bool? IsSectionEmpty(nint infHandle, string sectionName)
	{
		try
		{
			ArgumentNullException.ThrowIfNull(sectionName);

			var linesCount = SetupApi.GetLineCount(infHandle, sectionName);
			// Only a count of exactly 0 is empty; a count of -1 returns false.
			if (linesCount == 0)
			{
				return true;
			}

			return false;
		}
		catch (Exception ex)
		{
			Logger.Exception(
				ex,
				$"Something went wrong while checking if section is empty. SectionName = \"{sectionName ?? "NULL"}\".");
		}

		// Null means the check failed, not that the section is non-empty.
		return null;
	}

	/// <summary>
	/// Checks wether section exists in a given INF file.
	/// </summary>
	/// <param name="infHandle">The INF file handle.</param>
	/// <param name="sectionName">Name of the section.</param>
	/// <returns>
	/// The value wether section exists in a given INF file.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// The "sectionName" cannot be NULL.
	/// </exception>
	public static bool? IsSectionExist(nint infHandle, string sectionName)
	{
		try
		{
			ArgumentNullException.ThrowIfNull(sectionName);

			// Any count other than -1, including 0, means the section exists.
			var linesCount = SetupApi.GetLineCount(infHandle, sectionName);

			// Check if section does not exist
			if (linesCount == -1)
			{
				return false;
			}

			// Check if section exists
			return true;
		}
		catch (Exception ex)
		{
			Logger.Exception(
				ex,
				$"Something went wrong while checking if section exists. SectionName = \"{sectionName ?? "NULL"}\".");
		}

		return null;
	}

	/// <summary>
	/// Collects install section names from every models entry, in order. Duplicates are kept, and
	/// null entries and empty names are skipped. On a null file or any error it returns an empty
	/// list.
	/// </summary>
	public static ICollection<string> GetInstallSectionNames(IInfFile infFile)
	{
		try
		{
			ArgumentNullException.ThrowIfNull(infFile);

			List<string> installSectionNames = new List<string>();

			// When ModelsSections is null the result is empty. A null ModelsEntries throws inside
			// SelectMany, and the catch turns that into an empty list.
			var installSections = infFile.ModelsSections?.SelectMany(s => s.ModelsEntries)
				?? new List<ModelsEntry>();

			foreach (var section in installSections)
			{
				if (section != null && !string.IsNullOrEmpty(section.InstallSectionName))
				{
					installSectionNames.Add(section.InstallSectionName);
				}
			}

			return installSectionNames;
		}
		catch (Exception ex)
		{
			Logger.Exception(
				ex,
				$"Something went wrong while getting install section name. InfFilePath = \"{infFile?.InfFilePath ?? "NULL"}\".");
		}

		return new List<string>();
	}
}
