/*
 * Models a DDInstall software section and exposes its AddSoftware directives, built on demand by
 * filtering the parsed directives with AddSoftwareDirective.Condition and wrapping each match with
 * the INF file info.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallSoftwareSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    /// <summary>
    /// Empty means not built yet, so a section with no matches is filtered again on each read.
    /// </summary>
    private ICollection<AddSoftwareDirective> _addSoftwareDirectives = [];

    public ICollection<AddSoftwareDirective> AddSoftwares
    {
        get => _addSoftwareDirectives is null or { Count: 0 }
            ? _addSoftwareDirectives = SectionBase?.Directives?
                .Where(dir => AddSoftwareDirective.Condition(dir))
                .Select(dir => new AddSoftwareDirective(dir, InfFileInfo))
                .Where(dir => dir != null)
                .ToList() ?? []
            : _addSoftwareDirectives;
    }
}
