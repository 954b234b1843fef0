// Stand-in for Installer.SharedLogic.GeneralHelpers (unpublished installer library): number and path checks.
namespace Installer.SharedLogic.GeneralHelpers;

public static class GeneralHelpers
{
    public static bool TryParseIntNoOutput(string value) => int.TryParse(value, out _);
}

public static class PathsManagementHelpers
{
    public static bool IsCorrectExtenstion(string path, string extension)
        => string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase);
}
