/*
 * Menu divider component whose Title parameter callers must supply.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.RazorLib.Navigation;

public partial class MenuDivider : ComponentBase
{
    [Parameter, 
        EditorRequired]
    public string Title { get; set; }
}
