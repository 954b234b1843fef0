/*
 * Holds state that every concrete INF model shares: the info set plus the parsed Version,
 * Manufacturer, DestinationDirs and Models sections. The protected constructor limits creation to
 * derived types. InfFilePath, Version and Date are read through InfFileInfoSet and
 * VersionSection/DriverVer. Each returns null until those are set, or when DriverVer is absent.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.Models;
using Installer.Core.Models.InfFileApiModels.Sections.DestinationDirs;
using Installer.Core.Models.InfFileApiModels.Sections.Manufacturer;
using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class InfFileBase
{
    protected InfFileBase()
    {

    }
    public InfFileInfoSet InfFileInfoSet { get; set; }
    public ICollection<ModelsSection> ModelsSections { get; set; }
    public DestinationDirsSection DestinationDirsSection { get; set; }
    public ManufacturerSection ManufacturerSection { get; set; }
    public VersionSection VersionSection { get; set; }
    public InfFileDesignType DesignType { get; set; }
    public bool IsIntelManufacturer { get; set; }
    public virtual string InfFilePath => InfFileInfoSet?.InfFilePath;
    public Version Version => VersionSection?.DriverVer?.VersionNumber;
    public System.DateOnly? Date => VersionSection?.DriverVer?.VersionDate;
}
