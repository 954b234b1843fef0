/*
 * Wraps a directive line whose key is Include. Condition needs that exact key and at least one
 * value, and it rejects null Values.
 */
namespace Installer.Core.Models.InfFileApiModels.Directives;

public class IncludeDirective
{
    private readonly DirectiveBase _directiveBase;

    public IncludeDirective(DirectiveBase directiveBase)
    {
        _directiveBase = directiveBase;
    }

    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.IncludeDirectiveKey &&
                  dir.Values?.Count > 0;
}
