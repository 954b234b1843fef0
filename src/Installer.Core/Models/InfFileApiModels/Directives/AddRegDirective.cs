/*
 * Turns the section names listed in an AddReg directive into AddRegistrySection objects read from
 * the INF file set. AddRegistrySections loads them on first read and keeps the list, reloading
 * whenever the cached list is empty or holds only nulls. Any exception is logged and an empty list
 * is returned.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public sealed class AddRegDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private ICollection<AddRegistrySection?>? _addRegistrySections = [];

    public AddRegDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    /// <summary>
    /// The key is compared with ==, which is ordinal and case-sensitive, and at least one section
    /// name is required.
    /// </summary>
    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.AddRegDirectiveKey &&
                  dir.Values?.Count > 0;

    public ICollection<AddRegistrySection?>? AddRegistrySections
    {
        get
        {
            if (_addRegistrySections is null ||
                _addRegistrySections.Count == 0 ||
                _addRegistrySections.All(sec => sec is null))
            {
                _addRegistrySections = GetAddRegistrySections();
            }

            return _addRegistrySections;
        }
    }

    private ICollection<AddRegistrySection?>? GetAddRegistrySections()
    {
        try
        {
            // Sections the reader returns as null are dropped before wrapping, so three names with
            // one missing section yield two entries.
            List<AddRegistrySection?>? directives = _directiveBase?.Values?.
                ToList().
                Select(name => InfFileSectionReader.GetInfSectionData(_infFileInfo, name, false)).
                Where(sec => sec is not null).
                Select(sec => new AddRegistrySection(sec)).
                Where(file => file is not null).
                ToList();
            return directives ?? [];
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while getting AddRegistry sections.");
        }

        return [];
    }
}
