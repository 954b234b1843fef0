using System;
using Installer.Core.Models.Enums;
using Installer.Core.Models.InfFileApiModels.Sections.DirectivesSections.Registry.AddRegistry;

namespace Installer.Core.Models;

/// <summary>
/// Wrapper class to hold registry entry and its installation section type. Used in the installer INF registry installation.
/// </summary>
public class RegistryKeyBundle
{
    /// <summary>
    /// The entry must not be null; the section type is stored as given.
    /// </summary>
    public RegistryKeyBundle(AddRegistryEntry registryEntry, DDInstallSectionType ddInstallSectionType)
    {
        RegistryEntry = registryEntry ?? throw new ArgumentNullException(nameof(registryEntry));
        DdInstallSectionType = ddInstallSectionType;
    }

    public DDInstallSectionType DdInstallSectionType { get; }
    public AddRegistryEntry RegistryEntry { get; }
}
