/*
 * Code-behind with one bool parameter, Loading, set by the parent.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components {
    public partial class LoadingOverlay : ComponentBase {
        [Parameter]
        public bool Loading { get; set; }
    }
}
