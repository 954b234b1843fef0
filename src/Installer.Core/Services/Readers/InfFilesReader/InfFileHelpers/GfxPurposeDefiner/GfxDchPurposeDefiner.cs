/*
 * Decides which role a graphics DCH INF file plays. If the INF has the package info section, its
 * Type directive value chooses Integrated, Discrete or Unified. Without that section, or when the
 * section has no Type directive, the file name is compared with known driver file names instead.
 * Errors are logged and give Unknown.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;

/// <summary>
/// Defines an INF purpose based on the INF file info set.
/// </summary>
public class GfxDchPurposeDefiner : IGfxDchPurposeDefiner
{
	private const string InfTypeDirectiveName = "Type";

	private const string UnifiedInfTypeName = "Unified";
	private const string IntegratedInfTypeName = "Integrated";
	private const string DiscreteInfTypeName = "Discrete";

	/// <inheritdoc/>
	public GfxDchInfFilePurpose Define(DisplayInfFile infFile)
	{
		try
		{
			if (infFile.InfFileInfoSet == null)
			{
				throw new ArgumentException($"The provided INF file is invalid. The \"{nameof(infFile.InfFileInfoSet)}\" is NULL.");
			}

			// IsSectionExist returns null on error, and == true treats that like a missing
			// section, falling through to the file-name check.
			if (InfFileSectionReader.IsSectionExist(infFile.InfFileInfoSet.InfHandle, Globals.Constants.PackageInfoSectionName) == true)
			{
				var directives = InfFileSectionReader
					.GetInfSectionData(infFile.InfFileInfoSet, Globals.Constants.PackageInfoSectionName)
					.Directives;

				// SingleOrDefault throws if the section has two Type directives, and the catch
				// then returns Unknown.
				var typeDirective = directives.SingleOrDefault(k => k.Key.Equals(InfTypeDirectiveName, StringComparison.OrdinalIgnoreCase));
				if (typeDirective == null)
				{
					return DefineInfPurposeByFileName(infFile);
				}

				var nameValue = typeDirective?.ValuesInString;
				// A Type directive without values returns Unknown directly, with no file-name
				// fallback.
				if (nameValue == null)
				{
					return GfxDchInfFilePurpose.Unknown;
				}

				return SelectInfFilePurpose(nameValue);
			}

			// Without a path there is nothing to match, so the result is Unknown.
			if (infFile?.InfFilePath != null)
			{
				return DefineInfPurposeByFileName(infFile);
			}
		}
		catch (Exception ex)
		{
			Logger.Exception(ex, $"Something went wrong while defining DCH INF file purpose");
		}

		return GfxDchInfFilePurpose.Unknown;
	}

	/// <summary>
	/// Only the file name part is compared, ignoring case, so any folder before the name is
	/// ignored. OneCore and Legacy can only come from here, never from a Type value.
	/// </summary>
	private static GfxDchInfFilePurpose DefineInfPurposeByFileName(DisplayInfFile infFile)
	{
		var infFileName = Path.GetFileName(infFile.InfFilePath);

		if (infFileName.Equals(Constants.GraphicsUnifiedDriverFileName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Unified;
		}

		if (infFileName.Equals(Constants.GraphicsIntegratedDriverFileName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Integrated;
		}

		if (infFileName.Equals(Constants.GraphicsDiscreteDriverFileName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Discrete;
		}

		if (infFileName.Equals(Constants.GraphicsOneCoreDriverFileName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.OneCore;
		}

		if (infFileName.Equals(Constants.GraphicsLegacyDriverFileName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Legacy;
		}

		return GfxDchInfFilePurpose.Unknown;
	}

	private static GfxDchInfFilePurpose SelectInfFilePurpose(string nameValue)
	{
		// Trimming lets a value such as " discrete " match Discrete.
		var targetNameValue = nameValue.Trim();

		if (targetNameValue.Equals(IntegratedInfTypeName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Integrated;
		}

		if (targetNameValue.Equals(DiscreteInfTypeName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Discrete;
		}

		if (targetNameValue.Equals(UnifiedInfTypeName, StringComparison.OrdinalIgnoreCase))
		{
			return GfxDchInfFilePurpose.Unified;
		}

		return GfxDchInfFilePurpose.Unknown;
	}
}
