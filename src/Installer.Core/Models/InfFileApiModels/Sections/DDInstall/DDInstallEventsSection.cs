/*
 * Exposes the AddEventProvider and AddAutoLogger directives of a DDInstall events section. Each
 * list is filtered from the section's directives by its own Condition, and each entry is wrapped
 * with the INF file's info.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallEventsSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    private ICollection<AddEventProviderDirective> _addEventProviderDirectives = [];
    private ICollection<AddAutoLoggerDirective> _addAutoLoggerDirectives = [];

    /// <summary>
    /// Built once on first read. When the section has none of these directives, or SectionBase or
    /// its directives are null, the empty list is rebuilt on every read.
    /// </summary>
    public ICollection<AddEventProviderDirective> AddEventProviderDirectives
    {
        get => _addEventProviderDirectives is null or { Count: 0 }
            ? _addEventProviderDirectives = SectionBase?.Directives?
                .Where(dir => AddEventProviderDirective.Condition(dir))
                .Select(dir => new AddEventProviderDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addEventProviderDirectives;
    }

    /// <summary>
    /// Uses the same caching as the provider list: it is rebuilt while empty and kept once it holds
    /// any AddAutoLogger directive.
    /// </summary>
    public ICollection<AddAutoLoggerDirective> AddAutoLoggerDirectives
    {
        get => _addAutoLoggerDirectives is null or { Count: 0 }
            ? _addAutoLoggerDirectives = SectionBase?.Directives?
                .Where(dir => AddAutoLoggerDirective.Condition(dir))
                .Select(dir => new AddAutoLoggerDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addAutoLoggerDirectives;
    }
}
