/*
 * Read-only view of one DDInstall section: its name, classified kind, source INF info set and
 * underlying generic section.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public interface IDdInstallSection
{
    public string SectionName { get; }
    public DDInstallSectionType DDInstallSectionType { get; }
    public InfFileInfoSet InfFileInfo { get; }
    public SectionBase SectionBase { get; }
}
