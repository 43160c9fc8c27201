/*
 * Code-behind with three render-fragment slots (title, content and actions) that a parent fills to
 * compose a dialog.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components
{
    public partial class ScrollableDialog : ComponentBase
    {
        [Parameter]
        public RenderFragment TitleContent { get; set; }
        [Parameter]
        public RenderFragment DialogContent { get; set; }
        [Parameter]
        public RenderFragment DialogActions { get; set; }
    }
}
