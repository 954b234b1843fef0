/*
 * INF model for the System setup class; adds nothing beyond the base.
 */
using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

public class SystemInfFile : InfFileBase, IInfFile
{
    public DeviceSetupClassType SetupClassType => DeviceSetupClassType.System;
}
