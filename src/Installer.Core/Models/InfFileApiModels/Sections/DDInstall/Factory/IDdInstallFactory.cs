/*
 * Factory contract that builds a DDInstall section object from its section name.
 */
namespace Installer.Core.Models.InfFileApiModels.Sections.DDInstall.Factory;

public interface IDdInstallFactory
{
    IDdInstallSection CreateDDInstallSection(string sectionName);
}
