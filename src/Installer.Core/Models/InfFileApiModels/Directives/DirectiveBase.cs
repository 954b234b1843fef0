/*
 * Holds one parsed INF line and gives it value equality, so lines match when their section, key
 * and ordered values are the same.
 */
namespace Installer.Core.Models.InfFileApiModels.Directives;

/// <summary>
/// One line of an INF section: its key and its comma separated values.
/// </summary>
public class DirectiveBase
{
    private string? _valuesInString;

    public DirectiveBase(string sectionName, string key, ICollection<string>? values)
    {
        SectionName = sectionName;
        Key = key;
        Values = values;
    }

    public string SectionName { get; }

    public string Key { get; }

    public ICollection<string>? Values { get; }

    /// <summary>
    /// Joined with commas once and then cached; a null Values list gives an empty result.
    /// </summary>
    public string ValuesInString => _valuesInString ??= string.Join(",", Values ?? []);

    /// <inheritdoc />
    public override bool Equals(object? obj)
        => obj is DirectiveBase other &&
           SectionName == other.SectionName &&
           Key == other.Key &&
           (Values ?? []).SequenceEqual(other.Values ?? []);

    /// <inheritdoc />
    public override int GetHashCode() => HashCode.Combine(SectionName, Key);
}
