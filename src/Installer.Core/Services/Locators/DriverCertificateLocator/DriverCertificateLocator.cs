/*
 * Finds the catalog file named in an INF file's Version section, looking for it in the folder that
 * holds the INF file, and returns its full path. Each failed check logs an error and returns null.
 * Exceptions, including the one thrown for a null argument, are caught and logged, so a caller
 * gets either a path to an existing file or null.
 */
using System;
using System.IO;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Logging;

namespace Installer.Core.Services.Locators.DriverCertificateLocator
{
    public class DriverCertificateLocator : IDriverCertificateLocator
    {
        public string GetDriverCertificateLocation(IInfFile infFile)
        {
            try
            {
                if (infFile is null)
                {
                    throw new ArgumentNullException(nameof(infFile));
                }

                var infFilePath = infFile.InfFilePath;

                if(infFilePath is null || !File.Exists(infFilePath))
                {
                    Logger.Error($"Cannot locate driver certificate. Missing INF file path.");
                    return null;
                }

                var catalogFileName = infFile.VersionSection?.CatalogFile;
                if(catalogFileName is null)
                {
                    Logger.Error($"Cannot locate driver certificate. Missing \"CatalogFile\" in Version section of INF file.");
                    return null;
                }

                var directory = new FileInfo(infFilePath).DirectoryName;
                if(directory is null)
                {
                    Logger.Error($"Invalid directory INF file. \"{infFilePath}\"");
                    return null;
                }

                // For an INF at C:\drv\a.inf with CatalogFile a.cat, this gives C:\drv\a.cat;
                // Path.Combine returns the catalog name unchanged when it is already a rooted
                // path.
                var catalogFilePath = Path.Combine(directory, catalogFileName);
                if(!File.Exists(catalogFilePath))
                {
                    Logger.Error($"Cannot locate driver certificate. File does not exist. Path = \"{catalogFilePath}\".");
                    return null;
                }

                return catalogFilePath;
            }
            catch(Exception e)
            {
                Logger.Exception(e, $"Something went wrong during getting driver certificate location");
            }
            return null;
        }
    }
}
