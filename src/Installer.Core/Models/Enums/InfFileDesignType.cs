/*
 * INF design kinds Dc and Dch; Unknown comes first, so it is the default.
 */
namespace Installer.Core.Models.Enums;

public enum InfFileDesignType
{
    Unknown,
    Dc,
    Dch
}
