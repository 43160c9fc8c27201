/*
 * Takes only the child content to render; it holds no state or logic.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.MenuArea
{
    public partial class MenuArea : ComponentBase
    {
        [Parameter, EditorRequired]
        public RenderFragment ChildContent { get; set; } = default!;
    }
}
