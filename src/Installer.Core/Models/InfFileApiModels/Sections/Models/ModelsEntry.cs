/*
 * Reads one models line by position. The key is the device description, value 0 is the install
 * section, value 1 is the hardware ID and the rest are compatible IDs.
 */
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections.Models;

/// <summary>
/// A models entry: "device-description = install-section-name, hw-id, compatible-id, ...".
/// </summary>
public class ModelsEntry
{
	private readonly DirectiveBase _directiveBase;

	public ModelsEntry(DirectiveBase directiveBase)
	{
		_directiveBase = directiveBase;
	}

	public string DeviceDescription => _directiveBase.Key;

	/// <summary>
	/// A missing install section reads as empty, while a missing hardware ID reads as null.
	/// </summary>
	public string InstallSectionName => _directiveBase.Values?.ElementAtOrDefault(0) ?? string.Empty;

	public string? HardwareId => _directiveBase.Values?.ElementAtOrDefault(1);

	/// <summary>
	/// Built anew on each read.
	/// </summary>
	public ICollection<string> CompatibleIds => _directiveBase.Values?.Skip(2).ToList() ?? [];

	public override string ToString()
		=> $"DeviceDescription = {DeviceDescription}, InstallSectionName = {InstallSectionName}, HardwareId = {HardwareId}, " +
		   $"CompatibleIds = {string.Join(",", CompatibleIds)}";
}
