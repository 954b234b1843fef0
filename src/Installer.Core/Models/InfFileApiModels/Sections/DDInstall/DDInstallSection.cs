/*
 * Exposes the AddReg, BitReg and AddProperty directives of a main DDInstall section. Each list is
 * filtered from the same section directives by that directive type's Condition and wrapped with
 * the INF file's info.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallSection(InfFileInfoSet infFileInfo, string sectionName) : DDInstallSectionBase(infFileInfo, sectionName)
{
    private ICollection<AddRegDirective> _addRegDirectives = [];
    private ICollection<BitRegDirective> _bitRegDirectives = [];
    private ICollection<AddPropertyDirective> _addPropertyDirectives = [];

    /// <summary>
    /// Cached after the first non-empty build. While the list is empty, each read scans the
    /// directives again, and a null SectionBase or directive list yields an empty list.
    /// </summary>
    public ICollection<AddRegDirective> AddRegDirectives
    {
        get => _addRegDirectives is null or { Count: 0 }
            ? _addRegDirectives = SectionBase?.Directives?
                .Where(dir => AddRegDirective.Condition(dir))
                .Select(dir => new AddRegDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addRegDirectives;
    }

    /// <summary>
    /// Follows the same rule: rebuilt while empty and cached once it holds any BitReg directive.
    /// </summary>
    public ICollection<BitRegDirective> BitRegDirectives
    {
        get => _bitRegDirectives is null or { Count: 0 }
            ? _bitRegDirectives = SectionBase?.Directives?
                .Where(dir => BitRegDirective.Condition(dir))
                .Select(dir => new BitRegDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _bitRegDirectives;
    }

    /// <summary>
    /// Follows the same rule for AddProperty directives, so a section without them is scanned again
    /// on each read.
    /// </summary>
    public ICollection<AddPropertyDirective> AddPropertyDirectives
    {
        get => _addPropertyDirectives is null or { Count: 0 }
            ? _addPropertyDirectives = SectionBase?.Directives?
                .Where(dir => AddPropertyDirective.Condition(dir))
                .Select(dir => new AddPropertyDirective(dir, InfFileInfo))
                .ToList() ?? []
            : _addPropertyDirectives;
    }
}
