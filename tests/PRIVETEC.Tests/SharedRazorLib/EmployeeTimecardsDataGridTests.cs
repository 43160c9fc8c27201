using Bunit;
using Bunit.TestDoubles;
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using PRIVETEC.Shared.RazorLib.Timekeeping.DataGrids;
using PRIVETEC.Shared.RazorLib.Timekeeping.Forms;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.SharedRazorLib;

/// <summary>
/// The timecards grid of /payroll/timekeeping: rows follow clock-in, a timecard still in progress
/// can be neither approved nor denied, an approved one not approved again, a denied one not denied again;
/// a timecard added from the grid with clock-in and clock-out awaits approval. A change asked for a
/// timecard or break stored in UTC takes the date and time picked as the workplace's own.
/// </summary>
public class EmployeeTimecardsDataGridTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Orders_by_clock_in_and_offers_approve_and_deny_by_status()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = PayrollScreens.Context(http);
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateEmployeeTimecardsAction(new()
        {
            new(TimecardStatus.Denied) { ClockIn = new DateTimeOffset(2026, 1, 3, 9, 0, 0, TimeSpan.Zero) },
            new(TimecardStatus.InProgress) { ClockIn = new DateTimeOffset(2026, 1, 1, 9, 0, 0, TimeSpan.Zero) },
            new(TimecardStatus.Approved) { ClockIn = new DateTimeOffset(2026, 1, 2, 9, 0, 0, TimeSpan.Zero) },
        }));

        var grid = ctx.Render<EmployeeTimecardsDataGrid>();

        grid.WaitForAssertion(() => Assert.Equal(3, grid.FindAll("tbody tr.mud-table-row").Count));
        var rows = grid.FindAll("tbody tr.mud-table-row");
        // Each row's first cell holds view, approve and deny, in that order.
        bool[] Disabled(int row) => rows[row].QuerySelectorAll("button.mud-fab")
            .Select(b => b.HasAttribute("disabled")).ToArray();
        Assert.Equal(new[] { false, true, true }, Disabled(0));   // in progress, 1 Jan
        Assert.Equal(new[] { false, true, false }, Disabled(1));  // approved, 2 Jan
        Assert.Equal(new[] { false, false, true }, Disabled(2));  // denied, 3 Jan
    }

    [Fact]
    public async Task A_timecard_added_from_the_grid_can_be_approved()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = PayrollScreens.Context(http);
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateEmployeeTimecardsAction(new()));
        var grid = ctx.Render<EmployeeTimecardsDataGrid>();

        // The header's first button is Add Timecard; the clock times are what its form fills in.
        grid.FindAll("thead button.mud-fab")[0].Click();
        var form = grid.WaitForComponent<EmployeeTimecardForm>();
        form.Instance.Timecard.ClockIn = new DateTimeOffset(2026, 1, 5, 9, 0, 0, TimeSpan.Zero);
        form.Instance.Timecard.ClockOut = new DateTimeOffset(2026, 1, 5, 17, 30, 0, TimeSpan.Zero);
        await grid.InvokeAsync(form.Instance.OnSubmitAsync);

        grid.WaitForAssertion(() => Assert.Single(grid.FindAll("tbody tr.mud-table-row")));
        var approve = grid.Find("tbody tr.mud-table-row").QuerySelectorAll("button.mud-fab")[1];
        Assert.False(approve.HasAttribute("disabled"));
    }

    [Fact]
    public async Task A_change_request_reads_the_picked_date_and_time_at_the_workplace()
    {
        await using var ctx = PayrollScreens.Context(await _api.SignedIn("ada@example.com"));
        // Stand-ins for the pickers, whose callbacks the test calls as a pick would.
        ctx.ComponentFactories.AddStub<MudDatePicker>();
        ctx.ComponentFactories.AddStub<MudTimePicker>();
        var workplace = new WorkplaceDto { Settings = new() { DefaultTimeZoneId = "Etc/GMT+5" } }; // UTC-05:00
        // Stored in UTC: 9:00 at the workplace.
        var timecard = new EmployeeTimecardDto(TimecardStatus.Pending) { Workplace = workplace, ClockIn = new DateTimeOffset(2026, 1, 5, 14, 0, 0, TimeSpan.Zero) };
        var request = new AddEmployeeTimecardChangeRequest(timecard);
        var form = ctx.Render<EmployeeTimecardChangeRequestForm>(p => p.Add(f => f.Timecard, timecard).Add(f => f.ChangeRequest, request)
            .Add(f => f.Workplaces, [workplace]).Add(f => f.OnSubmitAsync, () => Task.CompletedTask).Add(f => f.OnCancel, () => { })
            .Add(f => f.SubmitText, "Submit").Add(f => f.CancelText, "Cancel"));

        await form.InvokeAsync(() => form.FindComponents<Stub<MudDatePicker>>()[0].Instance.Parameters.Get(x => x.DateChanged).InvokeAsync(new DateTime(2026, 1, 6)));
        Assert.Equal(new DateTimeOffset(2026, 1, 6, 9, 0, 0, TimeSpan.FromHours(-5)), request.NewClockIn);
        await form.InvokeAsync(() => form.FindComponents<Stub<MudTimePicker>>()[0].Instance.Parameters.Get(x => x.TimeChanged).InvokeAsync(new TimeSpan(10, 30, 0)));
        Assert.Equal(new DateTimeOffset(2026, 1, 6, 10, 30, 0, TimeSpan.FromHours(-5)), request.NewClockIn);
    }

    [Fact]
    public async Task A_break_change_request_reads_the_picked_time_at_the_workplace()
    {
        await using var ctx = PayrollScreens.Context(await _api.SignedIn("ada@example.com"));
        ctx.ComponentFactories.AddStub<MudTimePicker>();
        var timecard = new EmployeeTimecardDto(TimecardStatus.Pending) { Workplace = new() { Settings = new() { DefaultTimeZoneId = "Etc/GMT+5" } } };
        // Stored in UTC: noon at the workplace.
        var request = new AddEmployeeTimecardBreakChangeRequest(timecard, new EmployeeTimecardBreakDto { BreakStart = new DateTimeOffset(2026, 1, 5, 17, 0, 0, TimeSpan.Zero) });
        var form = ctx.Render<EmployeeTimecardBreakChangeRequestForm>(p => p.Add(f => f.Timecard, timecard).Add(f => f.ChangeRequest, request)
            .Add(f => f.OnSubmitAsync, () => Task.CompletedTask).Add(f => f.OnCancel, () => { })
            .Add(f => f.SubmitText, "Submit").Add(f => f.CancelText, "Cancel"));

        await form.InvokeAsync(() => form.FindComponents<Stub<MudTimePicker>>()[0].Instance.Parameters.Get(x => x.TimeChanged).InvokeAsync(new TimeSpan(12, 30, 0)));

        Assert.Equal(new DateTimeOffset(2026, 1, 5, 12, 30, 0, TimeSpan.FromHours(-5)), request.NewBreakStart);
    }
}
