/*
 * Holds tile-style button parameters and a click handler that runs both the synchronous and the
 * asynchronous callback when each is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.MenuArea
{
    public partial class TileButton : ComponentBase
    {
        [Parameter]
        public bool Disabled { get; set; } = false;
        [Parameter]
        public string StartIcon { get; set; }
        [Parameter]
        public string Link { get; set; }
        [Parameter]
        public Action OnClick { get; set; }
        [Parameter]
        public Func<Task> OnClickAsync { get; set; }
        [Parameter]
        public string DisabledReason { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; } = default!;

        public async Task Click()
        {
            // The synchronous callback runs first, then the async one is awaited; either may be
            // null and is then skipped.
            OnClick?.Invoke();

            if (OnClickAsync is not null)
            {
                await OnClickAsync.Invoke();
            }
        }
    }
}
