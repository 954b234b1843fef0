/*
 * Reads the product version string from a file's version resource and turns it into a Version
 * through the injected parser; null or empty paths give null without logging, and any exception is
 * logged and gives null.
 */
using System;
using System.Diagnostics;
using Installer.Logging;
using Installer.SharedLogic.GeneralHelpers.TextHelpers.VersionParser;

namespace Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector.Collectors;

public class GeneralFileVersionCollector : IGeneralFileVersionCollector
{
    private readonly IVersionParser _versionParser;

    public GeneralFileVersionCollector(IVersionParser versionParser)
    {
        _versionParser = versionParser ?? throw new ArgumentNullException(nameof(versionParser));
    }

    public Version? Collect(string? filePath)
    {
        try
        {
            if (string.IsNullOrEmpty(filePath)) return null;

            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
            // Uses ProductVersion, not FileVersion, so the result follows the product's version
            // string.
            return _versionParser.ParseVersion(fileVersionInfo.ProductVersion);
        }
        catch (Exception e)
        {
            Logger.Exception(e,
                $"Something went wrong while getting current version of the extras component. File name = \"{filePath ?? "NULL"}\".");
        }

        return null;
    }
}
