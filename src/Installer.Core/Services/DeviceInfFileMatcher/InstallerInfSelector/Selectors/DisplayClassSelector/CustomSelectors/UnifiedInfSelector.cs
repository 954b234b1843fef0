/*
 * Filters display INF files down to DCH-design ones that the purpose definer classifies as
 * Unified, active only when the parsed command-line switches ask for unified drivers only.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.SharedLogic.Services.ArgsParserService;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector.CustomSelectors;

public class UnifiedInfSelector : ICustomSelector
{
    private readonly IArgsParserService _argsParserService;
    private readonly IGfxDchPurposeDefiner _gfxPurposeDefiner;

    public UnifiedInfSelector(IArgsParserService argsParserService, IGfxDchPurposeDefiner gfxPurposeDefiner)
    {
        _argsParserService = argsParserService;
        _gfxPurposeDefiner = gfxPurposeDefiner;
    }

    public bool ConditionToRunSelector => _argsParserService.ParsedSwitches.UnifiedDriverOnly;
    public IEnumerable<DisplayInfFile> Select(IEnumerable<DisplayInfFile> infFiles)
    {
        // DesignType is checked first, so Define runs only for DCH INFs, and nothing is evaluated
        // until the result is enumerated.
        return infFiles.Where(i => i.DesignType == InfFileDesignType.Dch
                                   && _gfxPurposeDefiner.Define(i) == GfxDchInfFilePurpose.Unified);
    }
}
