/*
 * Wraps an AddComponent directive read from an INF file and exposes its three positional values as
 * lazily computed properties: the component name, the numeric flags and the install section it
 * names. Each property reads the shared DirectiveBase values on first access and caches the result
 * in a field. The install section is found by asking InfFileSectionReader for the named section
 * within the same InfFileInfoSet.
 */
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.DDInstall;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public sealed class AddComponentDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private string? _componentName;
    private int? _flags;
    private ComponentInstallSection? _componentInstallSection;

    public AddComponentDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    /// <summary>
    /// Matches only directives whose key equals the AddComponent key and that carry exactly three
    /// values, so callers can filter before building this wrapper.
    /// </summary>
    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.AddComponentDirectiveKey &&
                  dir.Values?.Count == 3;

    public string ComponentName => _componentName ??= _directiveBase?.Values?.ElementAtOrDefault(0);

    public int? Flags
    {
        get
        {
            // A blank second value returns null without caching, so the check reruns on each read;
            // a value that Convert cannot parse in the configured base throws from the getter.
            if (!_flags.HasValue &&
                _directiveBase?.Values?.ElementAtOrDefault(1) is { } value)
            {
                if (string.IsNullOrEmpty(value))
                {
                    _flags = null;
                    return _flags;
                }

                _flags = Convert.ToInt32(value, Sections.Constants.PrefixedNumberBase);
            }

            return _flags;
        }
    }

    /// <summary>
    /// A null result is not kept by ??=, so a missing section is looked up again on every access.
    /// </summary>
    public ComponentInstallSection? ComponentInstallSection
        => _componentInstallSection ??= GetComponentInstallSection();

    private ComponentInstallSection? GetComponentInstallSection()
    {
        try
        {
            if (_directiveBase?.Values?.ElementAt(2) is not { } componentInstallSectionName ||
                string.IsNullOrEmpty(componentInstallSectionName))
            {
                return null;
            }

            // A section the reader cannot find still yields a wrapper around an empty SectionBase,
            // so null comes back only for a blank name or a caught exception.
            return new ComponentInstallSection(InfFileSectionReader.GetInfSectionData(_infFileInfo, componentInstallSectionName) ?? new SectionBase());
        }
        catch (Exception ex)
        {
            string componentName = ComponentName ?? "NULL";
            string infPath = _infFileInfo?.InfFilePath ?? "NULL";
            Logger.Exception(ex, $@"Something went wrong while getting component install section. Component name = ""{componentName}"", Inf path = ""{infPath}"".");
        }

        return null;
    }
}
