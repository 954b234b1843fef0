/*
 * Selects whether app startup is secured by instance or by location.
 */
namespace Installer.Core.Models.Enums;

public enum AppStartupSecurerType
{
    AppInstance,
    AppLocation
}
