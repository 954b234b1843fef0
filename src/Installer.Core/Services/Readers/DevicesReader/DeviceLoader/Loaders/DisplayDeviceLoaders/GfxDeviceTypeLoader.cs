/*
 * Classifies a display device as integrated or discrete by reading the InstallDrvType DWORD
 * through a registry manager built for that device; read failures are logged and yield Unknown.
 */
using Installer.Core.Managers.RegistryEditorOperation;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Logging;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceLoader.Loaders.DisplayDeviceLoaders;

/// <summary>
/// The display device type loader.
/// </summary>
public class GfxDeviceTypeLoader : IGfxDeviceTypeLoader
{
	/// <summary>
	/// Describes the HKR value InstallDrvType as a REG_DWORD and is shared by every call as the
	/// read target.
	/// </summary>
	private readonly static AddRegistryEntry InstallDrvTypeRegEntry = new (new (string.Empty, string.Empty, new List<string>
	{
		"HKR",
		string.Empty,
		"InstallDrvType",
		"%REG_DWORD%",
		"0",
	}));

	/// <inheritdoc cref="IGfxDeviceTypeLoader.GetProperty"/>
	public GfxDeviceType GetProperty(IDevice device)
	{
		try
		{
			var installDrvType = (int?)new RegistryEditorOperationManager(device)
				.ReadRegistryKey(InstallDrvTypeRegEntry, DDInstallSectionType.Main); // 0: Integrated | 1: Discrete

			switch (installDrvType)
			{
				// A missing value counts as Integrated, the same as 0.
				case null:
				case 0:
					return GfxDeviceType.Integrated;

				case 1:
					return GfxDeviceType.Discrete;

				// Any other number, such as 2, gives Unknown; a non-int result throws
				// InvalidCastException at the cast and also ends as Unknown.
				default:
					return GfxDeviceType.Unknown;
			};
		}
		catch (Exception ex)
		{
			Logger.Exception(ex, "Something went wrong while defining graphics device type.");
		}

		return GfxDeviceType.Unknown;
	}
}
