/*
 * Maps each section name in a BitReg directive to a BitRegistrySection read from the INF file set.
 * BitRegistrySections loads the list on first read and reloads it while it is empty or all null.
 * Exceptions are logged and an empty list is returned, which leads to another attempt on the next
 * read.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.BitRegistry;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public class BitRegDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private ICollection<BitRegistrySection?>? _bitRegistrySections = [];

    public BitRegDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    /// <summary>
    /// Requires a non-empty key equal by ordinal comparison; the value count is not checked, so an
    /// entry with no values yields an empty list.
    /// </summary>
    public static Predicate<DirectiveBase> Condition
        => dir => !string.IsNullOrEmpty(dir.Key) &&
                  dir.Key?.Equals(Constants.BitRegDirectiveKey, StringComparison.Ordinal) == true;

    public ICollection<BitRegistrySection?>? BitRegistrySections
    {
        get
        {
            if (_bitRegistrySections is null ||
                _bitRegistrySections.Count == 0 ||
                _bitRegistrySections.All(sec => sec is null))
            {
                _bitRegistrySections = GetBitRegistrySections();
            }

            return _bitRegistrySections;
        }
    }

    private ICollection<BitRegistrySection?>? GetBitRegistrySections()
    {
        try
        {
            // Reader results are wrapped without a null check, so each listed name gives exactly
            // one entry.
            List<BitRegistrySection?>? directives = _directiveBase.Values?.
                ToList().
                Select(name => InfFileSectionReader.GetInfSectionData(_infFileInfo, name, false)).
                Select(sec => new BitRegistrySection(sec)).
                Where(file => file is not null).
                ToList();
            return directives ?? [];
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }

        return [];
    }
}
