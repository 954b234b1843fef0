/*
 * Wraps an AddSoftware directive, exposing the software name, a numeric flag and the software
 * install section read from the INF file set, each kept after its first successful read.
 */
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Directives;

public class AddSoftwareDirective
{
    private readonly DirectiveBase _directiveBase;
    private readonly InfFileInfoSet _infFileInfo;
    private string? _softwareName;
    private int? _flag;
    private SoftwareInstallSection? _softwareInstallSection;

    public AddSoftwareDirective(DirectiveBase directiveBase, InfFileInfoSet infFileInfo)
    {
        _directiveBase = directiveBase;
        _infFileInfo = infFileInfo;
    }

    /// <summary>
    /// Matches on key alone, so the value count is not checked and later reads can find fewer
    /// values than expected.
    /// </summary>
    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.AddSoftwareDirectiveKey;

    public string SoftwareName => _softwareName ??= _directiveBase.Values?.ElementAt(0);

    /// <summary>
    /// int.TryParse reads the flag as plain decimal; an absent or unparsable value gives null,
    /// which ??= does not keep, so parsing repeats on each read.
    /// </summary>
    public int? Flag => _flag ??= int.TryParse(_directiveBase.Values?.ElementAtOrDefault(1), out int flag) ? flag : null;

    public SoftwareInstallSection? SoftwareInstallSection
    {
        get
        {
            if (_softwareInstallSection is null &&
                InfFileSectionReader.GetInfSectionData(_infFileInfo, _directiveBase.Values?.ElementAtOrDefault(2)) is { } infSection)
            {
                _softwareInstallSection = new SoftwareInstallSection(infSection);
            }

            return _softwareInstallSection;
        }
    }
}
