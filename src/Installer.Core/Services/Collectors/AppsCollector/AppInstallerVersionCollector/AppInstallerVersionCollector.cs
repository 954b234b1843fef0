/*
 * Picks how to read a version from an installer file: the specialised collectors each say whether
 * they support the file, and the general file-version collector serves as fallback when none do.
 * Every failure is logged and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Logging;

namespace Installer.Core.Services.Collectors.AppsCollector.AppInstallerVersionCollector;

public class AppInstallerVersionCollector : IAppInstallerVersionCollector
{
    private readonly IEnumerable<Collectors.IVersionCollector> _versionCollectors;
    private readonly Collectors.IGeneralFileVersionCollector _generalFileVersionCollector;

    public AppInstallerVersionCollector(IEnumerable<Collectors.IVersionCollector> versionCollectors, Collectors.IGeneralFileVersionCollector fileVersionCollector)
    {
        _versionCollectors = versionCollectors;
        _generalFileVersionCollector = fileVersionCollector;
    }

    public Version? Collect(string filePath)
    {
        try
        {
            if (filePath == null) throw new ArgumentNullException(nameof(filePath));

            // The count decides the path: zero falls back to the general collector, one is used
            // directly, and two or more is treated as an ambiguous setup.
            List<Collectors.IVersionCollector> matchingCollectors =
                _versionCollectors.Where(c => c.DoesCollectorSupportFile(filePath)).ToList();

            switch (matchingCollectors.Count)
            {
                case 0:
                    return _generalFileVersionCollector.Collect(filePath);

                case 1:
                    return matchingCollectors.First()
                        .Collect(filePath);

                default:
                    // This exception is caught below, so an ambiguous match also ends in a logged
                    // error and null.
                    throw new InvalidOperationException(
                        "There is more matching collectors than 1. Please better specify executing condition of each collector.");
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e,
                $"Something went wrong while collecting installer version of the component. Installer path = \"{filePath}\".");
        }

        return null;
    }
}
