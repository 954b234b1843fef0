/*
 * Wraps a Needs directive line. Condition accepts it only with that exact key and a non-null,
 * non-empty value list.
 */
namespace Installer.Core.Models.InfFileApiModels.Directives;

public class NeedsDirective
{
    private readonly DirectiveBase _directiveBase;

    public NeedsDirective(DirectiveBase directiveBase)
    {
        _directiveBase = directiveBase;
    }

    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.NeedsDirectiveKey &&
                  dir.Values?.Count > 0;
}
