/*
 * Treats an INF as an Intel graphics driver only when both its graphics-driver and
 * Intel-manufacturer flags are set.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;

/// <summary>
/// The intel graphics driver inf definer.
/// </summary>
public class IntelGfxDriverDefiner : IIntelGfxDriverDefiner
{
	/// <inheritdoc/>
	public bool IsIntelGfxDriver(DisplayInfFile displayInfFile)
	{
		// Null throws instead of returning false.
		if (displayInfFile == null)
		{
			throw new ArgumentNullException(nameof(displayInfFile));
		}

		return displayInfFile.IsGfxDriver && displayInfFile.IsIntelManufacturer;
	}
}
