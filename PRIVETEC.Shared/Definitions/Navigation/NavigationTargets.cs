/*
 * Holds the HTML link target "_blank", which opens a new browsing context.
 */
namespace PRIVETEC.Shared.Definitions.Navigation;

public static class NavigationTargets
{
    public const string BLANK = "_blank";
}
