/*
 * Exposes the AddReg directives of a DDInstall.HW section, filtered by AddRegDirective.Condition
 * and wrapped with the INF file's info. The list is cached once it has entries, and an empty
 * result is recomputed on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallHwSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    private ICollection<AddRegDirective> _addRegDirectives = [];

    public ICollection<AddRegDirective> AddRegDirectives
    {
        get => _addRegDirectives is null or { Count: 0 }
            ? _addRegDirectives = SectionBase?.Directives?
                .Where(dir => AddRegDirective.Condition(dir))
                .Select(dir => new AddRegDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addRegDirectives;
    }
}
