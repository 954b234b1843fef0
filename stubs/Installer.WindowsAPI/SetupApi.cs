// Stand-in for Installer.WindowsAPI's SetupApi (unpublished installer library over Windows' INF functions: SetupOpenInfFile,
// SetupGetLineCount, SetupFindFirstLine, SetupFindNextLine, SetupGetStringField, SetupGetInfDriverStoreLocation,
// SetupGetInfPublishedName). It reads INF text itself: sections and string keys case-insensitive, ";" comments, quoted
// fields, "\" line continuation, %key% replaced from [Strings], %% as %. The Driver Store and published INFs are the
// folders under %SystemRoot%; a published INF belongs to the Driver Store INF with the same bytes.
using System.Collections.Concurrent;
using System.Text;
using System.Text.RegularExpressions;

namespace Installer.WindowsAPI.APIs.SetupApi;

/// <summary>A position in an open INF file: a line of a section.</summary>
public struct InfContext
{
    internal nint InfHandle;
    internal string Section;
    internal int Line;
}

public static class SetupApi
{
    private static readonly ConcurrentDictionary<nint, InfDocument> OpenInfFiles = new();
    private static long _lastHandle;

    public static nint OpenInfFile(string infFilePath)
    {
        nint handle = (nint)Interlocked.Increment(ref _lastHandle);
        OpenInfFiles[handle] = InfDocument.Load(infFilePath);
        return handle;
    }

    /// <returns>The number of lines in the section, -1 when the section does not exist.</returns>
    public static int GetLineCount(nint infHandle, string sectionName)
        => OpenInfFiles.TryGetValue(infHandle, out InfDocument? inf) && inf.Sections.TryGetValue(sectionName, out List<InfLine>? lines)
            ? lines.Count
            : -1;

    public static InfContext FindFirstLine(nint infHandle, string sectionName)
        => new() { InfHandle = infHandle, Section = sectionName, Line = 0 };

    public static bool FindNextLine(ref InfContext context, int linesCount)
    {
        if (context.Line + 1 >= linesCount)
        {
            return false;
        }

        context.Line++;
        return true;
    }

    /// <summary>
    /// Reads the line of the context. With <paramref name="isKeyField"/> a line "key = a, b" gives ("key", [a, b]);
    /// otherwise, and for a line with no key, every field is a value and the first one stands for the key.
    /// </summary>
    public static (string KeyOrValue, ICollection<string> Values)? GetSectionLine(ref InfContext context, bool isKeyField)
    {
        if (!OpenInfFiles.TryGetValue(context.InfHandle, out InfDocument? inf) ||
            !inf.Sections.TryGetValue(context.Section, out List<InfLine>? lines) ||
            context.Line >= lines.Count)
        {
            return null;
        }

        InfLine line = lines[context.Line];
        if (isKeyField && line.Key is not null)
        {
            return (line.Key, line.Fields);
        }

        List<string> values = line.Key is null ? line.Fields : [line.Key, .. line.Fields];
        return (values.FirstOrDefault() ?? string.Empty, values);
    }

    /// <summary>The Driver Store INF of a published INF given by name or path; a Driver Store path maps to itself.</summary>
    public static string? GetInfDriverStoreLocation(string infFileNameOrPath)
    {
        string infPath = Path.GetFullPath(infFileNameOrPath, SystemRoot.PublishedInfDirectory);
        if (infPath.StartsWith(Path.GetFullPath(SystemRoot.DriverStoreDirectory), StringComparison.OrdinalIgnoreCase))
        {
            return infPath;
        }

        return FindSameFile(infPath, Directory.EnumerateFiles(SystemRoot.DriverStoreDirectory, "*.inf", SearchOption.AllDirectories));
    }

    /// <summary>The published INF (%SystemRoot%\INF\oemN.inf) of a Driver Store INF.</summary>
    public static string? GetInfPublishedName(string driverStoreInfPath)
        => FindSameFile(driverStoreInfPath, Directory.EnumerateFiles(SystemRoot.PublishedInfDirectory, "oem*.inf"));

    private static string? FindSameFile(string path, IEnumerable<string> candidates)
    {
        if (!File.Exists(path))
        {
            return null;
        }

        byte[] content = File.ReadAllBytes(path);
        return candidates.FirstOrDefault(candidate => content.AsSpan().SequenceEqual(File.ReadAllBytes(candidate)));
    }
}

internal sealed record InfLine(string? Key, List<string> Fields);

internal sealed class InfDocument
{
    private static readonly Regex StringKey = new("%([^%]*)%");

    private InfDocument(Dictionary<string, List<InfLine>> sections)
    {
        Sections = sections;
    }

    internal Dictionary<string, List<InfLine>> Sections { get; }

    internal string? Value(string sectionName, string key)
        => Sections.GetValueOrDefault(sectionName)?
            .FirstOrDefault(line => string.Equals(line.Key, key, StringComparison.OrdinalIgnoreCase))?.Fields.FirstOrDefault();

    internal static InfDocument Load(string infFilePath)
    {
        var rawSections = new Dictionary<string, List<(string? Key, List<string> Fields)>>(StringComparer.OrdinalIgnoreCase);
        List<(string? Key, List<string> Fields)>? current = null;
        string pending = string.Empty;

        foreach (string physicalLine in File.ReadAllLines(infFilePath))
        {
            string text = pending + StripComment(physicalLine).Trim();
            if (text.EndsWith('\\'))
            {
                pending = text[..^1];
                continue;
            }

            pending = string.Empty;
            if (text.StartsWith('[') && text.IndexOf(']') is > 0 and var end)
            {
                string name = text[1..end].Trim();
                current = rawSections.TryGetValue(name, out var existing) ? existing : rawSections[name] = [];
            }
            else if (text.Length > 0 && current is not null)
            {
                current.Add(SplitLine(text));
            }
        }

        var strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach ((string? key, List<string> fields) in rawSections.GetValueOrDefault("Strings") ?? [])
        {
            if (key is not null)
            {
                strings[key] = string.Join(",", fields);
            }
        }

        string Substitute(string value) => StringKey.Replace(value, match =>
            match.Groups[1].Length == 0 ? "%" : strings.GetValueOrDefault(match.Groups[1].Value, match.Value));

        var sections = rawSections.ToDictionary(
            section => section.Key,
            section => section.Value
                .Select(line => new InfLine(line.Key is null ? null : Substitute(line.Key), line.Fields.Select(Substitute).ToList()))
                .ToList(),
            StringComparer.OrdinalIgnoreCase);
        return new InfDocument(sections);
    }

    private static string StripComment(string line)
    {
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == '"')
            {
                quoted = !quoted;
            }
            else if (line[i] == ';' && !quoted)
            {
                return line[..i];
            }
        }

        return line;
    }

    /// <summary>Splits "key = a, "b c", d" into its key (null without "=") and its unquoted fields.</summary>
    private static (string? Key, List<string> Fields) SplitLine(string text)
    {
        string? key = null;
        var fields = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;

        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (c == '"')
            {
                if (quoted && i + 1 < text.Length && text[i + 1] == '"')
                {
                    field.Append('"');
                    i++;
                }
                else
                {
                    quoted = !quoted;
                }
            }
            else if (c == '=' && !quoted && key is null && fields.Count == 0)
            {
                key = field.ToString().Trim();
                field.Clear();
            }
            else if (c == ',' && !quoted)
            {
                fields.Add(field.ToString().Trim());
                field.Clear();
            }
            else
            {
                field.Append(c);
            }
        }

        fields.Add(field.ToString().Trim());
        return (key, fields);
    }
}
