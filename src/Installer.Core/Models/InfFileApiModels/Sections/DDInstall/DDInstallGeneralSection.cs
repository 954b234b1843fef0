using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

/// <summary>
/// A DDInstall section of a type the installer reads no directives from.
/// </summary>
public class DDInstallGeneralSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName);
