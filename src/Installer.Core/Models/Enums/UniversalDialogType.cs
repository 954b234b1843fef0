/*
 * User prompts about forcing an installation despite signature or version, or cancelling.
 */
namespace Installer.Core.Models.Enums;

public enum UniversalDialogType
{
    ForceInstallationWithoutDigitalSignature,
    ForceInstallationWithOlderDriver,
    ForceInstallationWithTheSameDriver,
    CancelInstallation
}
