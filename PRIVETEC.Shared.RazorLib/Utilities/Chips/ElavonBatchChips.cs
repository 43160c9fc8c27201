/*
 * Gives batch types D, C and A distinct MudBlazor colors; any other batch type shows Default.
 */
using MudBlazor;
using PRIVETEC.Shared.Enums.Garridex;

namespace PRIVETEC.Shared.RazorLib.Utilities.Chips;

public static class ElavonBatchChips
{
    public static Color BatchTypeColor(BatchType type)
    {
        return type switch
        {
            BatchType.D => Color.Info,
            BatchType.C => Color.Warning,
            BatchType.A => Color.Success,
            _ => Color.Default
        };
    }
}
