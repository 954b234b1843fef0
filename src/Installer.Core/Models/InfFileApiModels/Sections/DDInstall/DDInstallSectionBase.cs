/*
 * Base for the DDInstall section models: it holds the INF file info and a requested section name,
 * loads the section's parsed data on first use, and classifies the section by its name. The
 * classification and a non-null section read are cached, but an Unknown classification is computed
 * again on every read.
 */
using System;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall;

public class DDInstallSectionBase : IDdInstallSection
{
    /// <summary>
    /// Name passed in by the caller and used to look the section up, while SectionName reports the
    /// name taken from the parsed data.
    /// </summary>
    private readonly string _sectionName;
    private SectionBase? _sectionBase;

    /// <summary>
    /// Unknown also serves as the not-yet-computed marker.
    /// </summary>
    private DDInstallSectionType _ddInstallSectionType = DDInstallSectionType.Unknown;

    protected DDInstallSectionBase(InfFileInfoSet infFileInfo, string sectionName)
    {
        InfFileInfo = infFileInfo ?? throw new ArgumentNullException(nameof(infFileInfo));
        _sectionName = sectionName ?? throw new ArgumentNullException(nameof(sectionName));
    }

    public virtual string? SectionName => SectionBase?.SectionName;

    public virtual DDInstallSectionType DDInstallSectionType
    {
        get
        {
            if (_ddInstallSectionType == DDInstallSectionType.Unknown)
            {
                try
                {
                    // A section that exists and has no dot in its name, such as "MyDriver", counts
                    // as the main one before any suffix check.
                    if (IsMainDdInstallSection(_sectionName))
                    {
                        return _ddInstallSectionType = DDInstallSectionType.Main;
                    }

                    // The first enum value, in ascending value order, whose name ends SectionName
                    // case-insensitively wins, so "MyDriver.Services" gives Services; if none
                    // matches, the getter returns Unknown.
                    foreach (var ddInstallSectionType in Enum.GetValues(typeof(DDInstallSectionType)).Cast<DDInstallSectionType>())
                    {
                        var extensionTag = ddInstallSectionType.ToString();
                        if (SectionName?.EndsWith(extensionTag, StringComparison.OrdinalIgnoreCase) == true)
                        {
                            return _ddInstallSectionType = ddInstallSectionType;
                        }
                    }
                }
                catch (Exception e)
                {
                    var sectionNameStr = SectionName ?? "NULL";
                    var infPathStr = InfFileInfo?.InfFilePath ?? "NULL";
                    Logging.Logger.Exception(e, $"Something went wrong while getting DDInstallSection type. Section name = \"{sectionNameStr}\", Inf path = \"{infPathStr}\".");
                    return _ddInstallSectionType = DDInstallSectionType.Unknown;
                }
            }
            return _ddInstallSectionType;
        }
    }

    public virtual InfFileInfoSet InfFileInfo { get; }

    public virtual SectionBase? SectionBase => _sectionBase ??= InfFileSectionReader.GetInfSectionData(InfFileInfo, _sectionName, true);

    private bool IsMainDdInstallSection(string sectionName)
    {
        return IsSectionExist(sectionName) && !sectionName.Contains('.', StringComparison.OrdinalIgnoreCase);
    }

    private bool IsSectionExist(string sectionName) => InfFileSectionReader.IsSectionExist(InfFileInfo.InfHandle, sectionName) == true;
}
