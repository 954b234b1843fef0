/*
 * Turns INF file paths, or already-built InfFileInfoSet objects, into typed IInfFile models. For a
 * path, it checks that the path is non-null, ends in .inf and exists, then builds an
 * InfFileInfoSet on a worker thread. It reads the Version section's ClassGuid and maps the GUID
 * through DeviceFactory.DeviceSetupClassesDefinitions to a setup class type. That type picks a
 * constructor from InfFileCreationDefinitions. The new object gets its info set and is passed to
 * the loader. Any failure is logged and yields null, and the batch method keeps only non-null
 * results marked as Intel manufacturer.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections;
using Installer.Core.Models.InfFileApiModels.Sections.Version;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers;
using Installer.Core.Services.Readers.InfFilesReader.InfFileLoader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;
using Installer.SharedLogic.GeneralHelpers;

#endregion

namespace Installer.Core.Services.Readers.InfFilesReader;

public class InfFileFactory : IInfFileFactory
{
    #region Fields

    private readonly IInfFileLoader _infFileLoader;

    /// <summary>
    /// Fallback constructor, used when the GUID is unknown, when the class type has no entry in the
    /// table, and for the Unknown type itself.
    /// </summary>
    private static readonly Func<IInfFile> DefaultInfFileCreationDefinition = () => new GeneralInfFile();

    /// <summary>
    /// Each entry creates a new object per call, so no model instance is shared between files.
    /// </summary>
    private static readonly IDictionary<DeviceSetupClassType, Func<IInfFile>> InfFileCreationDefinitions =
        new Dictionary<DeviceSetupClassType, Func<IInfFile>>
        {
            { DeviceSetupClassType.Display, () => new DisplayInfFile() },
            { DeviceSetupClassType.Extension, () => new ExtensionInfFile() },
            { DeviceSetupClassType.Media, () => new MediaInfFile() },
            { DeviceSetupClassType.SoftwareComponent, () => new SoftwareComponentInfFile() },
            { DeviceSetupClassType.USBDevice, () => new UsbDeviceInfFile() },
            { DeviceSetupClassType.System, () => new SystemInfFile() },
            { DeviceSetupClassType.Unknown, DefaultInfFileCreationDefinition }
        };

    #endregion

    #region Properties

    /// <summary>
    /// &amp;&amp; short-circuits, so the extension helper never sees null and File.Exists runs only
    /// for paths ending in .inf. A new delegate is built on each read.
    /// </summary>
    private static Func<string, bool> Conditions =>
        path =>
            path != null && PathsManagementHelpers.IsCorrectExtenstion(path, Constants.InfFileExtension) && File.Exists(path);

    #endregion

    #region Constructor

    public InfFileFactory(IInfFileLoader infFileLoader)
    {
        _infFileLoader = infFileLoader;
    }

    #endregion

    #region IInfFileFactory

    /// <summary>
    /// All paths start at once through Select, and the ConcurrentBag takes adds from continuations
    /// that may run in parallel. The result order is not tied to the input order. An empty input
    /// gives an empty list; a null sequence makes Select throw, and that exception is not caught
    /// here.
    /// </summary>
    public async Task<ICollection<IInfFile>> CreateInfFilesFromPathsAsync(IEnumerable<string> infFilePaths)
    {
        var driverInfFiles = new ConcurrentBag<IInfFile>();
        await Task.WhenAll(infFilePaths.Select(async path =>
        {
            var infFile = await CreateInfFileAsync(path).ConfigureAwait(false);
            // The property pattern is false for null, so failed files, which come back as null,
            // are dropped along with non-Intel ones.
            if (infFile is { IsIntelManufacturer: true })
                driverInfFiles.Add(infFile);
        })).ConfigureAwait(false);

        return driverInfFiles.ToList();
    }

    /// <summary>
    /// Returns null, after logging, for an invalid path or any exception raised during parsing,
    /// type selection or loading.
    /// </summary>
    public async Task<IInfFile> CreateInfFileAsync(string infFilePath)
    {
        try
        {
            // The throw is caught below, so a bad path is logged and turns into null instead of
            // reaching the caller.
            if (!IsInfFile(infFilePath))
                throw new InvalidOperationException("The specified infFilePath is not valid INF file.");

            var infInfoSet  = await Task.Run(() => new InfFileInfoSet(infFilePath)).ConfigureAwait(false);
            var driverInfFilePrototype = await GetInfFileCreationFuncAsync(infInfoSet).ConfigureAwait(false);
            var driverInfFile = driverInfFilePrototype();
            if (driverInfFile != null)
            {
                // The info set is attached before Load, so the loader receives an object that
                // already carries its source and InfFilePath.
                driverInfFile.InfFileInfoSet = infInfoSet;
                _infFileLoader.Load(driverInfFile);
                return driverInfFile;
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while creating INF file using inf file path. InfFilePath =\"{infFilePath ?? "NULL"}\".");
        }
        return null;
    }

    /// <summary>
    /// Skips path validation and parsing because the caller supplies the info set. A null argument
    /// is logged and yields null.
    /// </summary>
    public async Task<IInfFile> CreateInfFileAsync(InfFileInfoSet infFileInfo)
    {
        try
        {
            if (infFileInfo == null)
                throw new ArgumentNullException(nameof(infFileInfo));

            var driverInfFilePrototype = await GetInfFileCreationFuncAsync(infFileInfo).ConfigureAwait(false);
            var driverInfFile = driverInfFilePrototype();
            if (driverInfFile != null)
            {
                driverInfFile.InfFileInfoSet = infFileInfo;
                _infFileLoader.Load(driverInfFile);
                return driverInfFile;
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while creating INF file using {nameof(InfFileInfoSet)}. InfFilePath = \"{infFileInfo?.InfFilePath ?? "NULL"}\".");
        }
        return null;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Any exception thrown by the checks is logged and treated as "not an INF file".
    /// </summary>
    private static bool IsInfFile(string infFilePath)
    {
        try
        {
            return Conditions(infFilePath);
        }
        catch (Exception e)
        {
            Logger.Exception(e);
        }
        return false;
    }

    private static async Task<Func<IInfFile>> GetInfFileCreationFuncAsync(InfFileInfoSet infInfoSet)
    {

        var versionSectionBase = await Task.Run(() => InfFileSectionReader.GetInfSectionData(infInfoSet, Models.InfFileApiModels.Sections.Constants.VersionSectionName, true)).ConfigureAwait(false);
        var versionSection = new VersionSection(versionSectionBase);

        // A missing or empty ClassGuid becomes Guid.Empty. A non-empty malformed value makes the
        // Guid constructor throw FormatException, which the calling CreateInfFileAsync catches,
        // logs and turns into null.
        Guid classGuid = string.IsNullOrEmpty(versionSection.ClassGuid) ? Guid.Empty : new Guid(versionSection.ClassGuid);
         // An unrecognised GUID falls back silently. Only a known class type that has no table
         // entry logs the warning below.
         if (!DeviceFactory.DeviceSetupClassesDefinitions.ContainsKey(classGuid))
            return DefaultInfFileCreationDefinition;

        var setupClassType = DeviceFactory.DeviceSetupClassesDefinitions[classGuid];
        if (!InfFileCreationDefinitions.ContainsKey(setupClassType))
        {
            Logger.Warning($"The specified INF file is not supported by installer. InfFilePath = \"{infInfoSet.InfFilePath ?? "NULL"}\", Guid = \"{classGuid.ToString() ?? "NULL"}\".");
            return DefaultInfFileCreationDefinition;
        }
        return InfFileCreationDefinitions[setupClassType];
    }

    #endregion
}
