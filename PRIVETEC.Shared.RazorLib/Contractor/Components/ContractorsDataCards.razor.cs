/*
 * Shows four summary cards counted from the contractor list in the Fluxor store: active,
 * onboarding blocking, onboarding needing attention and terminated. Each count is a property
 * evaluated again on every render and is never cached. Deriving from FluxorComponent re-renders
 * the grid on store changes, so the numbers follow the state. A null contractor list makes every
 * count 0.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Contractor.Components;

public class ContractorsDataCards : FluxorComponent
{
    [Inject] public IState<ContractorState> ContractorState { get; set; }
    
    /// <summary>
    /// Counts by the Active flag alone, so a contractor that is active and also has a termination
    /// date is counted here and under terminated.
    /// </summary>
    public int ActiveContractors => ContractorState.Value.Contractors?.Where(x => x.Active)?.Count() ?? 0;
    /// <summary>
    /// Only contractors without a termination date count. A null Details or Onboard makes the
    /// status null, which never equals NeedsAttention, so those contractors are skipped. Example:
    /// three contractors in NeedsAttention, one of them terminated, give 2.
    /// </summary>
    public int NeedsAttentionOnboarding => ContractorState.Value.Contractors?.Where(x => x.Details?.Onboard?.Status == CheckOnboardStatus.NeedsAttention && x.TerminationDate == null)?.Count() ?? 0;
    /// <summary>
    /// Same rules as the count above, applied to the Blocking status.
    /// </summary>
    public int BlockingOnboarding => ContractorState.Value.Contractors?.Where(x => x.Details?.Onboard?.Status == CheckOnboardStatus.Blocking && x.TerminationDate == null)?.Count() ?? 0;
    /// <summary>
    /// Any non-null termination date counts, whatever the Active flag says.
    /// </summary>
    public int TerminatedContractors => ContractorState.Value.Contractors?.Where(x => x.TerminationDate != null)?.Count() ?? 0;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            // On a 12-column grid, md 3, sm 6 and xs 12 give four, two or one card per row.
            grid.AddComponentParameter(3, "md", 3);
            grid.AddComponentParameter(4, "sm", 6);
            grid.AddComponentParameter(5, "xs", 12);
            grid.AddAttribute(6, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(7);
                item.AddComponentParameter(8, "Title", "Active Contractors");
                item.AddComponentParameter(9, "Data", ActiveContractors.ToString());
                item.CloseComponent();
            }));
            grid.CloseComponent();

            // Cards appear in the order active, blocking, needs attention, terminated, which
            // differs from the order of the count properties.
            grid.OpenComponent<MudItem>(11);
            grid.AddComponentParameter(12, "md", 3);
            grid.AddComponentParameter(13, "sm", 6);
            grid.AddComponentParameter(14, "xs", 12);
            grid.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(16);
                item.AddComponentParameter(17, "Title", "Onboarding Blocking");
                item.AddComponentParameter(18, "Data", BlockingOnboarding.ToString());
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(20);
            grid.AddComponentParameter(21, "md", 3);
            grid.AddComponentParameter(22, "sm", 6);
            grid.AddComponentParameter(23, "xs", 12);
            grid.AddAttribute(24, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(25);
                item.AddComponentParameter(26, "Title", "Onboard Needs Attention");
                item.AddComponentParameter(27, "Data", NeedsAttentionOnboarding.ToString());
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(29);
            grid.AddComponentParameter(30, "md", 3);
            grid.AddComponentParameter(31, "sm", 6);
            grid.AddComponentParameter(32, "xs", 12);
            grid.AddAttribute(33, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<DataCard>(34);
                item.AddComponentParameter(35, "Title", "Terminated Contractors");
                item.AddComponentParameter(36, "Data", TerminatedContractors.ToString());
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
