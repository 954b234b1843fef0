/*
 * Holds the directive keys that the directive classes' Condition predicates compare against
 * DirectiveBase.Key. Each is an expression-bodied property that returns a literal, and the shown
 * predicates compare with ==, which is ordinal and case-sensitive.
 */
namespace Installer.Core.Models.InfFileApiModels.Directives;

public static class Constants
{
    public static string AddRegDirectiveKey => "AddReg";

    public static string AddServiceDirectiveKey => "AddService";

    public static string DelServiceDirectiveKey => "DelService";

    public static string IncludeDirectiveKey => "Include";

    public static string NeedsDirectiveKey => "Needs";

    public static string AddComponentDirectiveKey => "AddComponent";

    public static string AddEventProviderDirectiveKey => "AddEventProvider";

    public static string AddPropertyDirectiveKey => "AddProperty";

    public static string AddSoftwareDirectiveKey => "AddSoftware";

    public static string BitRegDirectiveKey => "BitReg";

    public static string AddAutoLoggerDirectiveKey => "AddAutoLogger";
}
