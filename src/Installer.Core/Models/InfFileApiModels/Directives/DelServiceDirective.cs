/*
 * Wraps a directive line whose key is DelService. Condition accepts only lines with that exact key
 * and at least one value.
 */
namespace Installer.Core.Models.InfFileApiModels.Directives;

public class DelServiceDirective
{
    private readonly DirectiveBase _directiveBase;

    public DelServiceDirective(DirectiveBase directiveBase)
    {
        _directiveBase = directiveBase;
    }

    public static Predicate<DirectiveBase> Condition
        => dir => dir.Key == Constants.DelServiceDirectiveKey &&
                  dir.Values?.Count > 0;
}
