/*
 * Returns the certificate location for the driver described by an INF file.
 */
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Locators.DriverCertificateLocator;

public interface IDriverCertificateLocator
{
    string GetDriverCertificateLocation(IInfFile infFile);
}
