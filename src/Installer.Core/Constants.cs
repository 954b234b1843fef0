/*
 * Shared constants for the installer: registry path templates whose {0} placeholder the caller
 * fills in, INF file names grouped into arrays and sets, manufacturer match strings and directory
 * search depths. Members declared with => build a new array or set on every read, so a caller that
 * changes one does not affect later reads. Members declared with = new() are single static sets
 * shared by every caller. The HashSet<string> members are built without a comparer, so their
 * lookups are ordinal and case-sensitive.
 */
#region

using System.Collections.Generic;
using Installer.Core.Models.Enums;

#endregion

namespace Installer.Core;

public static class Constants
{
    /// <summary>
    /// {0} is filled in by the caller, for example through string.Format, to give a key path under
    /// Control\Class.
    /// </summary>
    public static string HkrControlSubPathTemplate => @"SYSTEM\CurrentControlSet\Control\Class\{0}";
    /// <summary>
    /// With {0} filled in, the result ends in \Device Parameters under the Enum tree.
    /// </summary>
    public static string HkrEnumSubPathTemplate => @"SYSTEM\CurrentControlSet\Enum\{0}\Device Parameters";

    public static string TargetOsVersionSeparator => ".";

    public const string InstallerTargetShaderBinariesSubDirectory = @"Intel\PrebuiltShaderBinaries";
    public const string ShaderCacheBinariesKeyName = "PrebuiltShaderBinaryDirPath";
    public static string NTBasedSystem => "NT";
    public static string InfFileExtension => ".inf";
    public static string FilePatternForInfFileSearch => "*.inf";
    /// <summary>
    /// Two placeholders: formatting with "setup" and "1" gives "setup_1.dmp".
    /// </summary>
    public static string DefaultDumpFileNameTemplate => "{0}_{1}.dmp";
    public static string MsiExtension => ".msi";
    public static string UninstallAppRegKey => @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
    /// <summary>
    /// The Wow6432Node branch is the 32-bit registry view on 64-bit Windows, alongside the native
    /// key above.
    /// </summary>
    public static string Win64UninstallAppRegKey => @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";

    /// <summary>
    /// Each read returns a new three-element array.
    /// </summary>
    public static string[] IntelManufacturerNames => ["Intel Corporation", "Intel", "Intel(R) Corporation"];

    public static string IntelManufacturerId => "VEN_8086";
    
    public const int InstallerDirectorySearchDepth = 4;
    public const int InstallerDirectoriesSearchDepthInMupMode = 5;

    public const string GraphicsIntegratedDriverFileName = "iigd_dch_i.inf";
    public const string GraphicsDiscreteDriverFileName = "iigd_dch_d.inf";
    public const string GraphicsUnifiedDriverFileName = "iigd_dch.inf";
    public const string GraphicsOneCoreDriverFileName = "iigd_oc.inf";
    public const string GraphicsLegacyDriverFileName = "igdlh64.inf";
    public const string IgccClassicDriverFileName = "igcc_dch.inf";
    public const string IgsDriverFileName = "igs.inf";
    public const string FwUpdateServiceInfFileName = "IntelGFXFwUpdate.inf";
    public const string GscAuxDriverInfFileName = "GSCAuxDriver.inf";
    public const string GscheciInfFileName = "gscheci.inf";
    public static string[] AudioDriverInfFileNames => ["IntcDAud.inf", "MSHdaDac.inf"];

    /// <summary>
    /// Holds the same five names as the graphics constants above, in a new array on each read.
    /// </summary>
    public static string[] GraphicsDriverInfFileNames => [
        GraphicsIntegratedDriverFileName,
        GraphicsDiscreteDriverFileName,
        GraphicsUnifiedDriverFileName,
        GraphicsOneCoreDriverFileName,
        GraphicsLegacyDriverFileName
    ];
    public const string MemCntrlInfFileName = "memcntrl.inf";
    public const string ISSTDriverExtensionInfFileName = "HdBusExt.inf"; // Intel® Serial IO I2C Host Controller, IO Extension driver includes Sensor Solution Device (SSD)
    public const string IntegratedExtensionInfFileName = "iigd_ext.inf"; // Intel® Graphics for integrated GPU (iGPU) Sensor Solution Device (SSD)
    public const string DiscreteExtensionInfFileName = "iigd_ext_d.inf"; //Intel® Graphics for discrete GPU (dGPU) Sensor Solution Device (SSD)

    public const string FirmwareUpdateToolFileName = "IntelGFXFwUpdateTool.exe";
    public const string FirmwareUpdateServiceSectionName = "IntelGFXFWupdateTool";
    public const string FirmwareUpdateToolMinimalVersion = "5.0.0.0";
    public const string DG2InstallSectionNamePrefix = "DG2";

    /// <summary>
    /// Rebuilt on every read, so Contains checks against a fresh set each time; "DG2" enters
    /// through DG2InstallSectionNamePrefix.
    /// </summary>
    public static HashSet<string> Gen12PlusInstallSectionNames => new HashSet<string>
    {
        "TGL", "RYF", "RKL", "ADLS", "RPLS", "ADLP", "RPLP", "ADLN", "MTL", "ARL", "LNL", "PTL", "DG1", "BMG", DG2InstallSectionNamePrefix, "WCL", "NVL", "CLS", "ACMP"
    };

    public static string IgccClassicInfComponentSubId = "_VEN8086_IGCC";

    public static HashSet<string> UninstallerAdditionalSupportedDriverFileNames = new()
    {
        "Intel_NF_I2C_Child.inf", "MiniCtaDriver.inf", "CtaChildDriver.inf", "cui_dch.inf",
        ISSTDriverExtensionInfFileName, MemCntrlInfFileName, IntegratedExtensionInfFileName, DiscreteExtensionInfFileName,
        "iigd_ext_internal.inf", "iigd_ext_d_internal.inf",
        "PmtChildDriver.inf", FwUpdateServiceInfFileName, GscAuxDriverInfFileName, GscheciInfFileName, IgccClassicDriverFileName, IgsDriverFileName
    };

    /// <summary>
    /// Superset of UninstallerAdditionalSupportedDriverFileNames: the same sixteen names, plus the
    /// two AudioDriverInfFileNames entries and the five GraphicsDriverInfFileNames entries.
    /// </summary>
    public static HashSet<string> SupportedInfFileNames = new()
    {
        "Intel_NF_I2C_Child.inf", "MiniCtaDriver.inf", "CtaChildDriver.inf", "cui_dch.inf",
        ISSTDriverExtensionInfFileName, MemCntrlInfFileName, IntegratedExtensionInfFileName, DiscreteExtensionInfFileName,
        "iigd_ext_internal.inf", "iigd_ext_d_internal.inf",
        "PmtChildDriver.inf", FwUpdateServiceInfFileName, GscAuxDriverInfFileName, GscheciInfFileName, IgccClassicDriverFileName, IgsDriverFileName,
        "IntcDAud.inf", "MSHdaDac.inf",
        GraphicsIntegratedDriverFileName, GraphicsDiscreteDriverFileName, GraphicsUnifiedDriverFileName, GraphicsOneCoreDriverFileName, GraphicsLegacyDriverFileName
    };

    public static HashSet<string> BasicDisplayAdapterInfFileNames = new()
    {
        "BasicDisplay.inf", "vga.inf"
    };

    /// <summary>
    /// Both names are also members of the two sets above.
    /// </summary>
    public static HashSet<string> ExtensionInfFilesRequiringSeparateInstallation = new()
    {
        IntegratedExtensionInfFileName, DiscreteExtensionInfFileName
    };
}
