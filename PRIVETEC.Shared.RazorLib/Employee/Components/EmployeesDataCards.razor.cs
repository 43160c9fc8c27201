/*
 * Shows four summary cards counted from the employee list in Fluxor's EmployeeState: active,
 * onboarding blocking, onboarding needing attention, and terminated. The counts are recomputed
 * from the store on each render, and FluxorComponent re-renders when that state changes. A null
 * employee list gives zero on every card.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.Shared.Analytics;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.Components;

public class EmployeesDataCards : FluxorComponent
{
    [Inject] public IState<EmployeeState> EmployeeState { get; set; } = null!;

    /// <summary>
    /// Uses only the Active flag, so unlike the onboarding counts it does not look at
    /// TerminationDate.
    /// </summary>
    public int ActiveEmployees =>
        EmployeeState.Value.Employees?.Where(x => x.Active).Count() ?? 0;

    /// <summary>
    /// Employees with a TerminationDate are left out, as are any whose Details or Onboard is null,
    /// since the null-conditional chain then yields null, which never equals the status.
    /// </summary>
    public int NeedsAttentionOnboarding =>
        EmployeeState.Value.Employees?.Where(x => x.Details?.Onboard?.Status == CheckOnboardStatus.NeedsAttention && x.TerminationDate is null).Count() ?? 0;

    public int BlockingOnboarding =>
        EmployeeState.Value.Employees?.Where(x => x.Details?.Onboard?.Status == CheckOnboardStatus.Blocking && x.TerminationDate is null).Count() ?? 0;

    public int TerminatedEmployees =>
        EmployeeState.Value.Employees?.Where(x => x.TerminationDate is not null).Count() ?? 0;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(grid =>
        {
            AddDataCard(grid, 2, "Active Employees", ActiveEmployees);
            AddDataCard(grid, 11, "Onboarding Blocking", BlockingOnboarding);
            AddDataCard(grid, 20, "Onboard Needs Attention", NeedsAttentionOnboarding);
            AddDataCard(grid, 29, "Terminated Employees", TerminatedEmployees);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Each card uses sequence numbers from sequence through sequence + 7; callers step by 9, so
    /// the ranges 2–9, 11–18, 20–27 and 29–36 never overlap.
    /// </summary>
    private static void AddDataCard(RenderTreeBuilder builder, int sequence, string title, int data)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "md", 3);
        builder.AddComponentParameter(sequence + 2, "sm", 6);
        builder.AddComponentParameter(sequence + 3, "xs", 12);
        builder.AddComponentParameter(sequence + 4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<DataCard>(sequence + 5);
            item.AddComponentParameter(sequence + 6, "Title", title);
            item.AddComponentParameter(sequence + 7, "Data", data.ToString());
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
