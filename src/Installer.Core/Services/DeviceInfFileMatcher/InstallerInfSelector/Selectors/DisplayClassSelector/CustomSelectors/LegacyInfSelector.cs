/*
 * Filters display INF files down to those the purpose definer classifies as Legacy, active only
 * when the parsed command-line switches ask for legacy drivers only.
 */
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.GfxPurposeDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.SharedLogic.Services.ArgsParserService;

namespace Installer.Core.Services.DeviceInfFileMatcher.InstallerInfSelector.Selectors.DisplayClassSelector.CustomSelectors;

public class LegacyInfSelector : ICustomSelector
{
    private readonly IArgsParserService _argsParserService;
    private readonly IGfxDchPurposeDefiner _gfxDchPurposeDefiner;

    public LegacyInfSelector(IArgsParserService argsParserService, IGfxDchPurposeDefiner gfxDchPurposeDefiner)
    {
        _argsParserService = argsParserService;
        _gfxDchPurposeDefiner = gfxDchPurposeDefiner;
    }

    public bool ConditionToRunSelector => _argsParserService.ParsedSwitches.LegacyDriverOnly;
    public IEnumerable<DisplayInfFile> Select(IEnumerable<DisplayInfFile> infFiles)
    {
        // Filtering is deferred: Define runs for each INF only when the result is enumerated, and
        // again on every further enumeration.
        return infFiles.Where(i => _gfxDchPurposeDefiner.Define(i) == GfxDchInfFilePurpose.Legacy);
    }
}
