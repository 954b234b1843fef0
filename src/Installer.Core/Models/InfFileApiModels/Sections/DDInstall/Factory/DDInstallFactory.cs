/*
 * Builds DDInstall section models from the section names of one INF file. Each request is first
 * checked for a non-empty name that exists in the file. It is then classified by name and mapped
 * through a table of constructors, and types without an entry fall back to a general section
 * model. CreateAllDDInstallSections returns the main section followed by one model for each
 * existing "main.Type" companion section, in enum order. Both creation methods throw rather than
 * return null when the name fails the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Logging;

namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall.Factory;

public class DDInstallFactory : IDdInstallFactory
{
    /// <summary>
    /// Used for any type missing from the table, including Unknown.
    /// </summary>
    private static readonly Func<InfFileInfoSet, string, IDdInstallSection> DefaultDdInstallSectionCreationFunc =
        (InfFileInfoSet infInfo, string secName) => new DDInstallGeneralSection(infInfo, secName);

    private readonly InfFileInfoSet _infFileInfo;

    /// <summary>
    /// Enum values in ascending value order; this order decides both which suffix matches first and
    /// the order of companion sections in the result.
    /// </summary>
    private readonly ICollection<DDInstallSectionType> _ddInstallSectionTypes = Enum
        .GetValues(typeof(DDInstallSectionType))
        .Cast<DDInstallSectionType>()
        .ToList();

    private static readonly Dictionary<DDInstallSectionType, Func<InfFileInfoSet, string, IDdInstallSection>> DdInstallSectionCreationDefinitions = new()
    {
        { DDInstallSectionType.Components, (InfFileInfoSet infInfo, string secName) => new DDInstallComponentsSection(infInfo, secName) },
        { DDInstallSectionType.HW, (InfFileInfoSet infInfo, string secName) => new DDInstallHwSection(infInfo, secName) },
        { DDInstallSectionType.Main, (InfFileInfoSet infInfo, string secName) => new DDInstallSection(infInfo, secName) },
        { DDInstallSectionType.Services, (InfFileInfoSet infInfo, string secName) => new DDInstallServicesSection(infInfo, secName) },
        { DDInstallSectionType.Events, (InfFileInfoSet infInfo, string secName) => new DDInstallEventsSection(infInfo, secName) },
        { DDInstallSectionType.Software, (InfFileInfoSet infInfo, string secName) => new DDInstallSoftwareSection(infInfo, secName) }
    };

    public DDInstallFactory(InfFileInfoSet infFileInfo)
    {
        _infFileInfo = infFileInfo;
    }

    public IDdInstallSection CreateDDInstallSection(string sectionName)
    {
        VerifyPossibilityOfSectionCreation(sectionName);
        var ddInstallSectionType = GetDdInstallSectionType(sectionName);

        if (!DdInstallSectionCreationDefinitions.ContainsKey(ddInstallSectionType))
        {
            return DefaultDdInstallSectionCreationFunc(_infFileInfo, sectionName);
        }

        return DdInstallSectionCreationDefinitions[ddInstallSectionType](_infFileInfo, sectionName);
    }

    public ICollection<IDdInstallSection> CreateAllDDInstallSections(string mainSectionName)
    {
        VerifyPossibilityOfSectionCreation(mainSectionName);
        var resultDdInstallSections = new List<IDdInstallSection>();

        // The main section is always first in the result; it goes through the same path, so a name
        // containing a dot is classified by suffix rather than as Main.
        var baseDDInstallSection = CreateDDInstallSection(mainSectionName);
        resultDdInstallSections.Add(baseDDInstallSection);

        foreach (var ddInstallSectionType in _ddInstallSectionTypes)
        {
            // For "MyDriver" and the Services type, this looks for "MyDriver.Services"; companions
            // that are absent are skipped without logging.
            var sectionForCurrentType = TryCreateDdInstallSectionForSingleSectionType(mainSectionName, ddInstallSectionType);
            if (sectionForCurrentType != null)
            {
                resultDdInstallSections.Add(sectionForCurrentType);
            }
        }

        return resultDdInstallSections;
    }

    private static void LogSectionDoesNotExist(string sectionName)
    {
        Logger.Error($"The specified section name does not exist. Section name = \"{sectionName ?? "NULL"}\".");
    }

    private static void LogSectionIsNullOrEmpty(string sectionName)
    {
        Logger.Error($"The specified sectionName is NULL or empty. Section name = \"{sectionName ?? "NULL"}\".");
    }

    private IDdInstallSection? TryCreateDdInstallSectionForSingleSectionType(string mainSectionName, DDInstallSectionType sectionType)
    {
        // Main and Unknown have no companion section of their own, so they are never probed.
        if (sectionType is DDInstallSectionType.Main or DDInstallSectionType.Unknown)
        {
            return null;
        }

        var ddInstallEntryName = sectionType.ToString();
        var fullSectionName = $"{mainSectionName}.{ddInstallEntryName}";
        if (!IsSectionExist(fullSectionName))
        {
            return null;
        }

        return CreateDDInstallSection(fullSectionName);
    }

    /// <summary>
    /// Logs first, then throws ArgumentException for a null or empty name and
    /// InvalidOperationException for a name not found through the INF handle.
    /// </summary>
    private void VerifyPossibilityOfSectionCreation(string sectionName)
    {
        if (string.IsNullOrEmpty(sectionName))
        {
            LogSectionIsNullOrEmpty(sectionName);
            throw new ArgumentException("The specified section name is null or empty.");
        }

        if (!IsSectionExist(sectionName))
        {
            LogSectionDoesNotExist(sectionName);
            throw new InvalidOperationException($"The specified section does not exist. Section name = \"{sectionName}\".");
        }
    }

    private DDInstallSectionType GetDdInstallSectionType(string sectionName)
    {
        try
        {
            // This is checked first, so an existing name with no dot is typed Main, even one like
            // "DriverServices" that ends in a type name.
            if (IsMainDdInstallSection(sectionName))
            {
                return DDInstallSectionType.Main;
            }

            foreach (var ddInstallSectionType in _ddInstallSectionTypes)
            {
                var extensionTag = ddInstallSectionType.ToString();
                // The suffix match is case-insensitive and does not depend on the dot, so
                // "MyDriver.hw" resolves to HW.
                if (sectionName.EndsWith(extensionTag, StringComparison.OrdinalIgnoreCase))
                {
                    return ddInstallSectionType;
                }
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e);
            return DDInstallSectionType.Unknown;
        }

        return DDInstallSectionType.Unknown;
    }

    private bool IsMainDdInstallSection(string sectionName)
    {
        return IsSectionExist(sectionName) && !sectionName.Contains('.', StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The result is compared with true, so any non-true result from the reader counts as missing.
    /// </summary>
    private bool IsSectionExist(string sectionName) => InfFileSectionReader.IsSectionExist(_infFileInfo.InfHandle, sectionName) == true;
}
