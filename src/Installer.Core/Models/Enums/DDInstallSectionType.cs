/*
 * Classifies DDInstall sections into main, per-area kinds, and an Unknown fallback.
 */
namespace Installer.Core.Models.Enums;

public enum DDInstallSectionType
{
    Main,
    Components,
    Events,
    HW,
    Interfaces,
    Services,
    Software,
    WMI,
    Unknown
}
