// Stand-in for Installer.SharedLogic's version parser (unpublished installer library): the first dotted number in a text.
using System.Text.RegularExpressions;

namespace Installer.SharedLogic.GeneralHelpers.TextHelpers.VersionParser;

public interface IVersionParser
{
    Version? ParseVersion(string? text);
}

public class VersionParser : IVersionParser
{
    public Version? ParseVersion(string? text)
    {
        Match match = Regex.Match(text ?? string.Empty, @"\d+(\.\d+){1,3}");
        return match.Success ? Version.Parse(match.Value) : null;
    }
}
