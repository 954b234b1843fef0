/*
 * Models a DDInstall services section and exposes its AddService, DelService, Include and Needs
 * directives as typed lists. Each list is built on demand by filtering the section's parsed
 * directives with that directive type's Condition predicate and wrapping each match.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallServicesSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    /// <summary>
    /// An empty collection means not yet built, so a section without matching directives is
    /// filtered again on every read.
    /// </summary>
    private ICollection<AddServiceDirective> _addServiceDirectives = [];
    private ICollection<DelServiceDirective> _delServiceDirectives = [];
    private ICollection<IncludeDirective> _includeDirectives = [];
    private ICollection<NeedsDirective> _needsDirectives = [];

    public ICollection<AddServiceDirective> AddServices
    {
        // If the section or its directive list is null, the result is an empty list rather than
        // null.
        get => _addServiceDirectives is null or { Count: 0 }
            ? _addServiceDirectives = SectionBase?.Directives?
                .Where(dir => AddServiceDirective.Condition(dir))
                .Select(dir => new AddServiceDirective(dir, InfFileInfo))
                .Where(dir => dir != null)
                .ToList() ?? []
            : _addServiceDirectives;
    }

    public ICollection<DelServiceDirective> DelServices
    {
        get
        {
            // Same rule as the other lists, written as a block: the list is rebuilt while the
            // cached one is null or empty.
            if (_delServiceDirectives is null or { Count: 0 })
            {
                _delServiceDirectives = SectionBase?.Directives?
                    .Where(dir => DelServiceDirective.Condition(dir))
                    .Select(dir => new DelServiceDirective(dir))
                    .Where(dir => dir != null)
                    .ToList() ?? [];
            }

            return _delServiceDirectives;
        }
    }

    public ICollection<IncludeDirective> Include
    {
        get => _includeDirectives is null or { Count: 0 }
            ? _includeDirectives = SectionBase?.Directives?
                .Where(dir => IncludeDirective.Condition(dir))
                .Select(dir => new IncludeDirective(dir))
                .Where(dir => dir != null)
                .ToList() ?? []
            : _includeDirectives;
    }

    public ICollection<NeedsDirective> Needs
    {
        get => _needsDirectives is null or { Count: 0 }
            ? _needsDirectives = SectionBase?.Directives?
                .Where(dir => NeedsDirective.Condition(dir))
                .Select(dir => new NeedsDirective(dir))
                .Where(dir => dir != null)
                .ToList() ?? []
            : _needsDirectives;
    }
}
