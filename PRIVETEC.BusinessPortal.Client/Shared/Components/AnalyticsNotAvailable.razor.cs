using MudBlazor;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components {
    public partial class AnalyticsNotAvailable : ComponentBase {
    }
}
