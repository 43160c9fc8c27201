/*
 * Tests the timekeeping display and timecard approval against an in-process API through a
 * PayrollScreens context. Each test signs in, builds its own context and disposes it. The first
 * test only checks what renders. The second test creates two timecards through the service and
 * loads them into the store. It then approves both IDs and checks that only the pending one comes
 * back approved, in the result and in the store.
 */
using Bunit;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Timekeeping;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.SharedRazorLib;
using Xunit;

namespace PRIVETEC.Tests.Timekeeping;

/// <summary>
/// /payroll/timekeeping and /timekeeping: the display shows the timecard options and the timecards
/// grid (both were left as unknown elements, so the page showed nothing), and approving the selected
/// timecards approves only the pending ones and puts them back into the store.
/// </summary>
public class TimekeepingDisplayTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own factory,
    /// which Dispose releases afterwards.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Shows_the_timecard_options_and_the_timecards_grid()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = PayrollScreens.Context(http);

        var page = ctx.Render<TimekeepingDisplay>();

        // The page loads its data asynchronously, so the check is retried until the heading
        // appears or the wait times out.
        page.WaitForAssertion(() => Assert.Contains("Timecard Options", page.Markup));
        Assert.NotEmpty(page.FindAll(".mud-table"));
    }

    [Fact]
    public async Task Approving_timecards_approves_only_the_pending_ones_and_updates_the_store()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = PayrollScreens.Context(http);
        var timecards = ctx.Services.GetRequiredService<IEmployeeTimecardService>();
        var pending = (await timecards.Add(new EmployeeTimecardDto(TimecardStatus.Pending))).Data!;
        var inProgress = (await timecards.Add(new EmployeeTimecardDto(TimecardStatus.InProgress))).Data!;
        // The store must hold both timecards before approval, so the approval has entries there to
        // update.
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateEmployeeTimecardsAction([pending, inProgress]));

        var result = await ctx.Services.GetRequiredService<TimecardApprovalCommands>()
            .ApproveEmployeeTimecards([pending.PublicId, inProgress.PublicId], false, true);

        Assert.True(result.Succeeded, result.Error?.Message);
        // Assert.Single fails unless exactly one timecard comes back, and that one must be the
        // pending card.
        Assert.Equal(pending.PublicId, Assert.Single(result.Data!).PublicId);
        var state = ctx.Services.GetRequiredService<IState<EmployeeTimecardState>>().Value.EmployeeTimecards!;
        Assert.Equal(TimecardStatus.Approved, state.Single(t => t.PublicId == pending.PublicId).Status);
        // The in-progress card is not approved, so its store entry keeps its status.
        Assert.Equal(TimecardStatus.InProgress, state.Single(t => t.PublicId == inProgress.PublicId).Status);
    }
}
