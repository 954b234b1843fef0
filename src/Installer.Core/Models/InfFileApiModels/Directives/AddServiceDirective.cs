/*
 * Wraps an AddService directive and reads its positional values lazily: service name, flags, an
 * install section, and optional event-log section, type and event name at positions three to five.
 * The install section is built by reading the named section through InfFileSectionReader and
 * passing the same InfFileInfoSet on to ServiceInstallSection. Lookup errors are logged with the
 * service name and reported as null.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public class AddServiceDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private string? _serviceName;
    private int? _flags;
    private ServiceInstallSection? _serviceInstallSection;
    private string? _eventLogInstallSection;
    private string? _eventLogType;
    private string? _eventName;

    public AddServiceDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    /// <summary>
    /// Requires more than two values, so name, flags and install section are present, while absent
    /// event-log values read as null.
    /// </summary>
    public static Predicate<DirectiveBase> Condition
        => dir => dir?.Key == Constants.AddServiceDirectiveKey &&
                  dir?.Values?.Count > 2;

    public string ServiceName => _serviceName ??= _directiveBase?.Values?.ElementAtOrDefault(0);

    public int? Flags
    {
        get
        {
            // A blank value returns null without caching; a value not parseable in the configured
            // base throws from the getter.
            if (!_flags.HasValue &&
                _directiveBase.Values?.ElementAtOrDefault(1) is { } value)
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

    public ServiceInstallSection? ServiceInstallSection => _serviceInstallSection ??= GetServiceInstallSection();

    public string EventLogInstallSection => _eventLogInstallSection ??= _directiveBase.Values?.ElementAtOrDefault(3);

    public string EventLogType => _eventLogType ??= _directiveBase?.Values?.ElementAtOrDefault(4);

    public string EventName => _eventName ??= _directiveBase?.Values?.ElementAtOrDefault(5);

    private ServiceInstallSection? GetServiceInstallSection()
    {
        try
        {
            // A blank or absent third value means the directive names no install section.
            if (_directiveBase?.Values?.ElementAtOrDefault(2) is not { } serviceInstallSectionName ||
                string.IsNullOrEmpty(serviceInstallSectionName))
            {
                return null;
            }

            return new ServiceInstallSection(InfFileSectionReader.GetInfSectionData(_infFileInfo, serviceInstallSectionName), _infFileInfo);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $@"Something went wrong while getting ""ServiceInstall"" section. Service name = ""{ServiceName ?? "NULL"}"".");
        }

        return null;
    }
}
