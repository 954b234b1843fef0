/*
 * Exposes the AddComponent directives of a DDInstall components section, each wrapped with the INF
 * file's info. The list is built on first read and cached, but an empty result is rebuilt on every
 * read, because the getter treats an empty cache as not yet loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallComponentsSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    private ICollection<AddComponentDirective> _addComponentDirectives = [];

    public ICollection<AddComponentDirective> AddComponentDirectives
    {
        get => _addComponentDirectives is null or { Count: 0 }
            ? _addComponentDirectives = SectionBase?.Directives?
                .Where(dir => AddComponentDirective.Condition(dir))
                .Select(dir => new AddComponentDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addComponentDirectives;
    }
}
