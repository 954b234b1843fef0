/*
 * Wraps an AddEventProvider directive with two values, exposing the first as a provider GUID and
 * the second as the name of its install section, each read once and then cached.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public class AddEventProviderDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private Guid? _providerGUID;
    private string? _eventProviderInstallSectionName;

    public AddEventProviderDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.AddEventProviderDirectiveKey &&
                  dir.Values?.Count == 2;

    public Guid ProviderGUID
    {
        get
        {
            // Guid.Parse throws on a missing or malformed first value, and nothing is cached
            // before it succeeds, so every read fails again until the value parses.
            if (_providerGUID is not { } guid)
            {
                guid = Guid.Parse(_directiveBase.Values?.ElementAtOrDefault(0));
                _providerGUID = guid;
            }

            return guid;
        }
    }

    public string EventProviderInstallSectionName => _eventProviderInstallSectionName ??= _directiveBase.Values?.ElementAtOrDefault(1);
}
