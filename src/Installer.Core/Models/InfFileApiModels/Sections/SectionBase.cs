/*
 * Holds one INF section as a name plus its directives, with value equality based on the name and
 * the directive sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Models.InfFileApiModels.Directives;

namespace Installer.Core.Models.InfFileApiModels.Sections;

public class SectionBase
{
    public SectionBase()
    {
        SectionName = string.Empty;
        Directives = new List<DirectiveBase>();
    }

    public SectionBase(string sectionName, ICollection<DirectiveBase>? directives)
    {
        SectionName = sectionName;
        // Each directive is rebuilt with this section's name, so directives taken from elsewhere
        // carry the owning section; a null collection gives an empty list.
        Directives = directives?.Select(dir => new DirectiveBase(sectionName, dir.Key, dir.Values)).ToList() ??
                     new List<DirectiveBase>();
    }

    public string SectionName { get; set; }

    /// <summary>
    /// Backing field for attributes directives map.
    /// </summary>
    public ICollection<DirectiveBase> Directives { get; set; }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (obj == null || GetType() != obj.GetType()) return false;

        SectionBase sectionObj = (SectionBase)obj;

        // Names must match exactly, case included; the directives must then match in the same
        // order.
        if (SectionName?.Equals(sectionObj.SectionName, StringComparison.Ordinal) ?? false)
            return Directives?.SequenceEqual(sectionObj.Directives) ?? false;

        return false;
    }

    /// <inheritdoc />
    public override int GetHashCode()
        => Tuple.Create(SectionName, Directives?.Count).GetHashCode();
}
