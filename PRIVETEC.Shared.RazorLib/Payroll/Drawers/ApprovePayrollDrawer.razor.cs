/*
 * Drawer that shows a payroll's liability and cash totals and lets a user holding the given role
 * approve it. OpenDrawer stores the payroll, which alone makes the drawer open. Approve sends the
 * approval, then on success clears the payroll to close the drawer and goes to that payroll's
 * review page.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using PayrollRoute = PRIVETEC.Shared.Client.Navigation.PayrollRoutes;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public partial class ApprovePayrollDrawer<TRole> : ComponentBase
    where TRole : Enum
{
    [Inject]
    public NavigationManager NavigationManager { get; set; } = default!;

    [Inject]
    public PayrollCommands PayrollCommands { get; set; } = default!;

    [CascadingParameter]
    public AuthenticationState AuthenticationState { get; set; } = null!;

    [Parameter, EditorRequired]
    public TRole ApprovePayrollRole { get; set; } = default!;

    private CheckPayroll? Payroll { get; set; }

    private decimal TotalLiabilities => Payroll?.Totals.Liability ?? decimal.Zero;

    private decimal CashRequired => Payroll?.Totals.CashRequirement ?? decimal.Zero;

    /// <summary>
    /// Liabilities minus cash required, each zero when no payroll is loaded; for example 1000 and
    /// 800 give 200.
    /// </summary>
    private decimal UnhandledAmount => TotalLiabilities - CashRequired;

    private bool IsOpen
    {
        get => Payroll is not null;
        // Setting true keeps the stored payroll, so only OpenDrawer can open the drawer; setting
        // false drops it.
        set => Payroll = value is true
            ? Payroll
            : null;
    }

    private bool LoadOverlay { get; set; }

    public void OpenDrawer(CheckPayroll payroll)
    {
        this.Payroll = payroll;

        StateHasChanged ();
    }

    private async Task Approve()
    {
        if (!AuthenticationState.User.IsInRole(ApprovePayrollRole)
                || Payroll?.Id is null)
        {
            return;
        }

        LoadOverlay = true;
        StateHasChanged();

        // Captured before the await because closing on success nulls Payroll before the review URL
        // is built.
        var checkPayrollId = Payroll.Id;
        var response = await PayrollCommands.Approve(
            checkPayrollId: checkPayrollId,
            showSuccess: true);

        if (response.Succeeded)
        {
            IsOpen = false;

            NavigationManager.NavigateTo(PayrollRoute
                .PayrollReview(checkPayrollId)
                .Url);
        }

        // Also runs on failure, which leaves the drawer open with the overlay removed.
        LoadOverlay = false;
        StateHasChanged();
    }
}
