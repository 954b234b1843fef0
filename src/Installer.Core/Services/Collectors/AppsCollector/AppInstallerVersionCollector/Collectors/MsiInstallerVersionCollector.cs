/*
 * Reads the version of an MSI package through the MSI API wrapper and parses it into a Version; it
 * claims only files whose extension matches the MSI extension constant.
 */
using System;
using System.IO;
using Installer.Logging;
using Installer.SharedLogic.GeneralHelpers.TextHelpers.VersionParser;
using Installer.WindowsAPI.APIs.MsiApi;

namespace Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector.Collectors;

public class MsiInstallerVersionCollector : IVersionCollector
{
    private readonly IMsiApi _msiApi;
    private readonly IVersionParser _versionParser;

    public MsiInstallerVersionCollector(IVersionParser versionParser, IMsiApi msiApi)
    {
        _versionParser = versionParser;
        _msiApi = msiApi;
    }

    public bool DoesCollectorSupportFile(string filePath)
    {
        // The comparison ignores case, so upper- and lower-case extensions both match.
        return string.Equals(Path.GetExtension(filePath), Constants.MsiExtension, StringComparison.OrdinalIgnoreCase);
    }

    public Version? Collect(string filePath)
    {
        try
        {
            string? msiVersionInfo = _msiApi.GetVersionInfo(filePath);

            return _versionParser.ParseVersion(msiVersionInfo);
        }
        catch (Exception e)
        {
            // Any failure from the API or the parser is logged and yields null.
            Logger.Exception(e,
                $"Something went wrong while getting current version of the MSI package. File name = \"{filePath ?? "NULL"}\".");
        }

        return null;
    }
}
