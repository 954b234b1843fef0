/*
 * Resolves each section name listed in an AddProperty directive into an AddPropertySection by
 * reading that section from the INF file set. The list loads lazily on the first read of
 * AddPropertySections and is then cached, and errors are logged and turned into an empty list.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Property.AddProperty;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public class AddPropertyDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    /// <summary>
    /// Starts empty rather than null so the getter's empty check triggers the first load.
    /// </summary>
    private ICollection<AddPropertySection?>? _addPropertySections = [];

    public AddPropertyDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    public static Predicate<DirectiveBase> Condition
        => dir => !string.IsNullOrEmpty(dir.Key) &&
                  dir?.Key?.Equals(Constants.AddPropertyDirectiveKey, StringComparison.Ordinal) == true &&
                  dir?.Values?.Count > 0;

    public ICollection<AddPropertySection?>? AddPropertySections
    {
        get
        {
            // An empty or all-null cache counts as not loaded, so an empty or failed lookup is
            // retried on the next read.
            if (_addPropertySections is null ||
                _addPropertySections.Count == 0 ||
                _addPropertySections.All(sec => sec is null))
            {
                _addPropertySections = GetAddPropertySections();
            }

            return _addPropertySections;
        }
    }

    private ICollection<AddPropertySection?>? GetAddPropertySections()
    {
        try
        {
            // Builds one wrapper per listed name, in order; whatever the reader returns for a
            // name, null included, is passed to AddPropertySection.
            List<AddPropertySection?>? addPropertySections = _directiveBase?.Values?.
                Select(name => InfFileSectionReader.GetInfSectionData(_infFileInfo, name)).
                Select(sec => new AddPropertySection(sec)).Where(sec => sec is not null).ToList();
            return addPropertySections ?? [];
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }

        return [];
    }
}
