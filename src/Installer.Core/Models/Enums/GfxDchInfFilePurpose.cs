/*
 * Purposes a DCH graphics INF file can have, with Unknown as fallback.
 */
namespace Installer.Core.Models.Enums;

public enum GfxDchInfFilePurpose
{
    Integrated,
    Discrete,
    Unified,
    OneCore,
    Legacy,
    Unknown
}
