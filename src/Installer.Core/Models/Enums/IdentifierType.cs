/*
 * Identifier kinds PNP and PCI, with Unknown for anything else.
 */
namespace Installer.Core.Models.Enums;

public enum IdentifierType
{
    PNP,
    PCI,
    Unknown
}
