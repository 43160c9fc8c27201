using Bunit;
using Fluxor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.Shared.Client;
using PRIVETEC.BusinessPortal.Shared.Payroll.Document;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Shared.Client.Store.Commands.Timekeeping;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.RazorLib.Timekeeping;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Timekeeping;

/// <summary>
/// /payroll/timekeeping and /timekeeping: the display shows the timecard options and the timecards
/// grid (both were left as unknown elements, so the page showed nothing), and approving the selected
/// timecards approves only the pending ones and puts them back into the store.
/// </summary>
public class TimekeepingDisplayTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>The payroll screens' context with the client's own registrations of the other services this page uses.</summary>
    private static BunitContext Screens(HttpClient http)
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.AddAuthorization().SetAuthorized("ada");
        var services = ctx.Services;
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        services.AddSingleton(http);
        services.AddTransient<IEmployeeService, EmployeeService>();
        services.AddTransient<IDocumentService, DocumentService>();
        services.AddTransient<IWorkplaceService, BusinessPortal.Shared.Payroll.Workplace.WorkplaceService>();
        services.AddTransient<IPayScheduleService, BusinessPortal.Shared.Payroll.PaySchedule.PayScheduleService>();
        services.AddTransient<IEmployeeTimesheetService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimesheetService>();
        services.AddTransient<IEmployeeTimecardService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardService>();
        services.AddTransient<IEmployeeTimecardBreakService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardBreakService>();
        services.AddTransient<ITimekeepingSettingsService, BusinessPortal.Shared.Timekeeping.TimekeepingSettingsService>();
        services.InjectSharedClientServices();
        services.InjectSharedStoreServices();
        services.InjectSharedRazorLibServices();
        services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        ctx.Services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        ctx.Render<MudPopoverProvider>();
        return ctx;
    }

    [Fact]
    public async Task Shows_the_timecard_options_and_the_timecards_grid()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = Screens(http);

        var page = ctx.Render<TimekeepingDisplay>();

        page.WaitForAssertion(() => Assert.Contains("Timecard Options", page.Markup));
        Assert.NotEmpty(page.FindAll(".mud-table"));
    }

    [Fact]
    public async Task Approving_timecards_approves_only_the_pending_ones_and_updates_the_store()
    {
        var http = await _api.SignedIn("ada@example.com");
        await using var ctx = Screens(http);
        var timecards = ctx.Services.GetRequiredService<IEmployeeTimecardService>();
        var pending = (await timecards.Add(new EmployeeTimecardDto(TimecardStatus.Pending))).Data!;
        var inProgress = (await timecards.Add(new EmployeeTimecardDto(TimecardStatus.InProgress))).Data!;
        ctx.Services.GetRequiredService<IDispatcher>().Dispatch(new UpdateEmployeeTimecardsAction([pending, inProgress]));

        var result = await ctx.Services.GetRequiredService<TimecardApprovalCommands>()
            .ApproveEmployeeTimecards([pending.PublicId, inProgress.PublicId], false, true);

        Assert.True(result.Succeeded, result.Error?.Message);
        Assert.Equal(pending.PublicId, Assert.Single(result.Data!).PublicId);
        var state = ctx.Services.GetRequiredService<IState<EmployeeTimecardState>>().Value.EmployeeTimecards!;
        Assert.Equal(TimecardStatus.Approved, state.Single(t => t.PublicId == pending.PublicId).Status);
        Assert.Equal(TimecardStatus.InProgress, state.Single(t => t.PublicId == inProgress.PublicId).Status);
    }
}
