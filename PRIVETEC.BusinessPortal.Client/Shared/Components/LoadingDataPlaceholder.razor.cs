/*
 * Code-behind with one parameter, a Height string set by the parent.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components {
    public partial class LoadingDataPlaceholder : ComponentBase {
        [Parameter]
        public string Height { get; set; }
    }
}
