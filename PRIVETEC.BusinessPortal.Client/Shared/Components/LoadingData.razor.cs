/*
 * Code-behind holding an optional MudBlazor size and a CSS class string, both passed in by a
 * parent component.
 */
using MudBlazor;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components {
    public partial class LoadingData : ComponentBase {
        [Parameter]
        public Size? Size { get; set; }

        [Parameter]
        public string Class { get; set; }
    }
}
