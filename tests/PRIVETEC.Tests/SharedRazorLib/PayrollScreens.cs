/*
 * Builds a bUnit context in which the payroll and timekeeping screens can render against the given
 * HttpClient. It sets loose JS interop, a signed-in user and an empty configuration, then adds the
 * client's service implementations, the shared client, store and RazorLib registrations, and
 * Fluxor. The Fluxor store is initialized and a popover root is rendered before the context is
 * returned. The caller owns the returned context and must dispose it.
 */
using Bunit;
using Fluxor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;
using PRIVETEC.BusinessPortal.Shared.Payroll.Document;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Payroll.Document;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Payroll.PaySchedule;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.RazorLib;

namespace PRIVETEC.Tests.SharedRazorLib;

/// <summary>
/// A signed-in user's payroll screens as the client joins them: the client's services over the API
/// stand-in's HttpClient, the store, this library's services and the popover root.
/// </summary>
internal static class PayrollScreens
{
    public static BunitContext Context(HttpClient http)
    {
        var ctx = new BunitContext();
        // In loose mode, JS calls that no test has planned return default values instead of
        // throwing, so MudBlazor's interop does not fail renders.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        // Components and authorization checks see an authenticated user under this name.
        ctx.AddAuthorization().SetAuthorized("ada");
        var services = ctx.Services;
        // The configuration is empty, so any configuration lookup by these services finds no
        // value.
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        // Every service that takes an HttpClient gets this one instance, so all their requests
        // reach the API the test supplies.
        services.AddSingleton(http);
        // The client's own registrations of the services these screens and their drawers use.
        services.AddTransient<IEmployeeService, EmployeeService>();
        services.AddTransient<IDocumentService, DocumentService>();
        services.AddTransient<IWorkplaceService, BusinessPortal.Shared.Payroll.Workplace.WorkplaceService>();
        services.AddTransient<IOnboardService, BusinessPortal.Shared.Payroll.Onboard.OnboardService>();
        services.AddTransient<IEmployeeBenefitService, EmployeeBenefitService>();
        services.AddTransient<ICompanyBenefitService, CompanyBenefitService>();
        services.AddTransient<PRIVETEC.Shared.Client.Timekeeping.IEmployeeTimecardService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardService>();
        services.AddTransient<PRIVETEC.Shared.Client.Timekeeping.IEmployeeTimecardBreakService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimecardBreakService>();
        services.AddTransient<IPayScheduleService, BusinessPortal.Shared.Payroll.PaySchedule.PayScheduleService>();
        services.AddTransient<PRIVETEC.Shared.Client.Timekeeping.IEmployeeTimesheetService, BusinessPortal.Shared.Timekeeping.Employee.EmployeeTimesheetService>();
        services.AddTransient<PRIVETEC.Shared.Client.Timekeeping.ITimekeepingSettingsService, BusinessPortal.Shared.Timekeeping.TimekeepingSettingsService>();
        services.InjectSharedClientServices();
        services.InjectSharedStoreServices();
        services.InjectSharedRazorLibServices();
        // Only the shared client store assembly is scanned, so only the features, reducers and
        // effects declared there take part.
        services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        // The store is initialized here, blocking because the method is synchronous, so it is
        // ready before any test renders a screen or dispatches an action.
        ctx.Services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        // Components rendered later in this context get a provider for their MudBlazor popovers,
        // such as menus and selects.
        ctx.Render<MudPopoverProvider>();
        return ctx;
    }
}
