/*
 * Shows workplace liabilities for the selected business by combining workplaces, payrolls and
 * earning codes held in shared Fluxor stores. Initialization fills earning codes and workplaces
 * only when their stores are still null. It always requests payrolls again with an empty request
 * and overwrites the stored list. While this runs, a loading placeholder replaces the grid.
 * Afterwards the content component receives all three lists, or an ObjectNotFound message is shown
 * when there are no workplaces.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Payroll.Workplace;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Reports;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Requests.Payroll;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class WorkplaceLiabilitiesDisplay : ComponentBase
{
    [Inject]
    private IState<WorkplaceLiabilitiesState> WorkplaceLiabilitiesState { get; set; } = null!;

    [Inject]
    private IState<EarningCodeState> EarningCodeState { get; set; } = null!;

    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject]
    private EarningCodeQueries EarningCodeQueries { get; set; } = null!;

    [Inject]
    private IPayrollReportService PayrollReportService { get; set; } = null!;

    [Inject]
    private IWorkplaceService WorkplaceService { get; set; } = null!;

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }

    private bool LoadingWorkplaces { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(2);
                grid.AddComponentParameter(3, "xs", 12);
                grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
                {
                    // Null and empty workplace lists both fall through to ObjectNotFound, so a
                    // failed workplace request shows the same message as a business with no
                    // workplaces.
                    if (WorkplaceLiabilitiesState.Value.Workplaces?.Any() == true)
                    {
                        item.OpenComponent<WorkplaceLiabilitiesContent>(5);
                        item.AddComponentParameter(6, "Workplaces", WorkplaceLiabilitiesState.Value.Workplaces);
                        item.AddComponentParameter(7, "Payrolls", WorkplaceLiabilitiesState.Value.Payrolls);
                        // This list is filled during initialization by EarningCodeQueries.GetAll
                        // when the store was null, and is otherwise reused from earlier visits.
                        item.AddComponentParameter(8, "EarningCodes", EarningCodeState.Value.EarningCodes);
                        item.CloseComponent();
                    }
                    else
                    {
                        item.OpenComponent<ObjectNotFound>(9);
                        item.AddComponentParameter(10, "ObjectName", "Workplaces");
                        item.CloseComponent();
                    }
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingData>(11);
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(12);
        builder.AddComponentParameter(13, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Set before any await so that the first render, which happens at the first await, shows
        // the LoadingData placeholder.
        LoadingData = true;

        if (EarningCodeState.Value.EarningCodes is null)
        {
            await EarningCodeQueries.GetAll();
        }

        if (WorkplaceLiabilitiesState.Value.Workplaces is null)
        {
            await GetWorkplaces();
        }

        // An empty request carries no company or payday filters, unlike the monthly report. The
        // result replaces any stored payrolls on every initialization.
        var request = new GetAllPayrollRequest();
        HttpResult<List<CheckPayroll>> payrollsResponse = await PayrollReportService.Payrolls(request);

        WorkplaceLiabilitiesState.Value.Payrolls = payrollsResponse.Data;

        LoadingData = false;

        await base.OnInitializedAsync();
    }

    private async Task GetWorkplaces()
    {
        LoadingWorkplaces = true;

        // When no business is selected, a null id is passed to the service.
        Guid? businessPublicId = BusinessState.Value.SelectedBusiness?.PublicId;

        HttpResult<List<WorkplaceDto>> workplaceResponse = await WorkplaceService.GetAll(businessPublicId);

        // Sorted by name for display. Null Data stays null, which the render treats as no
        // workplaces.
        List<WorkplaceDto>? workplaces = workplaceResponse.Data?.OrderBy(x => x.Name).ToList();

        WorkplaceLiabilitiesState.Value.Workplaces = workplaces;

        LoadingWorkplaces = false;

        // Renders in the middle of initialization. LoadingData is still true at this point, so the
        // placeholder stays until the payrolls also arrive.
        StateHasChanged();
    }
}
