using PRIVETEC.BusinessPortal.Client.Enums;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Utils;

/// <summary>
/// Icon and colour for an action item's severity, as the home page's action item list shows them.
/// </summary>
public static class ActionItemUtils
{
    public static string GetSeverityIcon(ActionItemSeverity severity) => severity switch
    {
        ActionItemSeverity.Low => Icons.Material.Filled.Info,
        ActionItemSeverity.Normal => Icons.Material.Filled.Info,
        ActionItemSeverity.Urgent => Icons.Material.Filled.Warning,
        ActionItemSeverity.Critical => Icons.Material.Filled.Error,
        _ => Icons.Material.Filled.Info
    };

    public static Color GetSeverityColor(ActionItemSeverity severity) => severity switch
    {
        ActionItemSeverity.Low => Color.Default,
        ActionItemSeverity.Normal => Color.Info,
        ActionItemSeverity.Urgent => Color.Warning,
        ActionItemSeverity.Critical => Color.Error,
        _ => Color.Default
    };
}
