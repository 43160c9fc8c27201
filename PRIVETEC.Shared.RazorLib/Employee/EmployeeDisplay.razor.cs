/*
 * Shows one employee's payroll record, chosen by a public id parameter, in a responsive grid of
 * cards and tabbed data grids. Each time parameters are set, it fetches the employee through the
 * query service and checks it against the business selected in the Fluxor store. Only an employee
 * of that business is dispatched as the selected employee, and rendering reads the employee back
 * from the store. A local flag shows a loading indicator while the fetch is pending, and a
 * not-found view covers a missing id or an employee of another business.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Employee.DataGrids;
using PRIVETEC.Shared.RazorLib.Employee.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;

namespace PRIVETEC.Shared.RazorLib.Employee;
/// <summary>
/// Deriving from FluxorComponent makes the component re-render when the injected business or
/// employee state changes, not only when parameters change.
/// </summary>
public class EmployeeDisplay : FluxorComponent
{
    [Inject]
    public IDispatcher Dispatcher { get; set; } = null!;
    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; } = null!;


    /// <summary>
    /// Null skips loading entirely, so the flags and the store keep whatever an earlier load left.
    /// </summary>
    [Parameter, EditorRequired]
    public Guid? EmployeePId { get; set; }

    private bool LoadingData { get; set; } = false;

    /// <summary>
    /// Set on every completed load; when true, the employee is hidden even if the store still holds
    /// one.
    /// </summary>
    private bool EmployeeNotInBusiness { get; set; } = false;

    /// <summary>
    /// Reads the store rather than the fetched result, so the view shows whatever employee the
    /// store holds once SelectEmployeeAction has been reduced into EmployeeState.
    /// </summary>
    private EmployeeDto? Employee =>
        EmployeeNotInBusiness ? null : EmployeeState.Value.SelectedEmployee;

    /// <summary>
    /// Runs before the first render and whenever new parameters arrive, so a changed EmployeePId
    /// fetches and re-checks the new employee.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        await LoadData();
        await base.OnParametersSetAsync();
    }

    private async Task LoadData()
    {
        if (EmployeePId is null)
            return;

        // The flag has to be set before the awaited fetch: Blazor renders once while the returned
        // task is still pending, so that render shows the loading indicator, and the flag is
        // cleared before the render that follows completion.
        LoadingData = true;
        // The two boolean arguments are passed as shown, and the result's Data is the fetched
        // employee DTO used for both the business check and the dispatch.
        var employee = await EmployeeQueries.Get(EmployeePId, false, true);
        // Compares the employee's business id with the selected business's PublicId. With no
        // business selected the right side is null, so an employee carrying a business id counts
        // as not in the business. Example: business A is selected and the employee belongs to B,
        // so the flag is true, nothing is dispatched and the not-found view renders.
        EmployeeNotInBusiness = employee.Data.BusinessPId != BusinessState.Value.SelectedBusiness?.PublicId;
        // Skipping the dispatch keeps another business's employee out of the shared store.
        if(!EmployeeNotInBusiness)
            Dispatcher.Dispatch(new SelectEmployeeAction(employee.Data));


        LoadingData = false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each branch uses its own fixed sequence numbers (loading 65–66, not found 63–64, grid
        // 0–62), so the renderer's diff never matches frames from one branch against another.
        if (LoadingData)
        {
            builder.OpenComponent<LoadingData>(65);
            builder.AddComponentParameter(66, "Size", Size.Large);
            builder.CloseComponent();
            return;
        }

        // Also reached when the fetched employee belongs to another business.
        if (Employee is null)
        {
            builder.OpenComponent<ObjectNotFound>(63);
            builder.AddComponentParameter(64, "ObjectName", "Employee");
            builder.CloseComponent();
            return;
        }

        // On large screens the details card (lg 4) and the tabs (lg 8) fill one 12-column row. On
        // small screens they split 6 and 6, and at xs each takes 12, so everything stacks under
        // the full-width data cards.
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(2);
            grid.AddComponentParameter(3, "xs", 12);
            grid.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<EmployeeDataCards>(5);
                // Each fragment reads Employee when it runs, so every child receives the store's
                // employee as of this render.
                item.AddComponentParameter(6, "Employee", Employee);
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(7, "\n            ");

            grid.OpenComponent<MudItem>(8);
            grid.AddComponentParameter(9, "lg", 4);
            grid.AddComponentParameter(10, "sm", 6);
            grid.AddComponentParameter(11, "xs", 12);
            grid.AddAttribute(12, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<EmployeeDetailsCard>(13);
                item.AddComponentParameter(14, "Employee", Employee);
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(15, "\n            ");

            grid.OpenComponent<MudItem>(16);
            grid.AddComponentParameter(17, "lg", 8);
            grid.AddComponentParameter(18, "sm", 6);
            grid.AddComponentParameter(19, "xs", 12);
            grid.AddAttribute(20, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudPaper>(21);
                item.AddComponentParameter(22, "Elevation", 8);
                item.AddAttribute(23, "ChildContent", (RenderFragment)(paper =>
                {
                    // Elevation 0 keeps the tabs flat on the elevated paper, and pt-6 adds top
                    // padding to each panel.
                    paper.OpenComponent<MudTabs>(24);
                    paper.AddComponentParameter(25, "Elevation", 0);
                    paper.AddComponentParameter(26, "PanelClass", "pt-6");
                    paper.AddAttribute(27, "ChildContent", (RenderFragment)(tabs =>
                    {
                        tabs.OpenComponent<MudTabPanel>(28);
                        tabs.AddComponentParameter(29, "Text", "Paystubs");
                        tabs.AddAttribute(30, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<EmployeePaystubsDataGrid>(31);
                            panel.AddComponentParameter(32, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                        tabs.AddMarkupContent(33, "\n                        ");

                        tabs.OpenComponent<MudTabPanel>(34);
                        tabs.AddComponentParameter(35, "Text", "Documents");
                        tabs.AddAttribute(36, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<EmployeeDocumentsDataGrid>(37);
                            panel.AddComponentParameter(38, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                        tabs.AddMarkupContent(39, "\n                        ");

                        tabs.OpenComponent<MudTabPanel>(40);
                        tabs.AddComponentParameter(41, "Text", "Workplaces");
                        tabs.AddAttribute(42, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<EmployeeWorkplacesDataGrid>(43);
                            panel.AddComponentParameter(44, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                        tabs.AddMarkupContent(45, "\n                        ");

                        tabs.OpenComponent<MudTabPanel>(46);
                        tabs.AddComponentParameter(47, "Text", "Benefits");
                        tabs.AddAttribute(48, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<DataGrids.EmployeeBenefitsDataGrid>(49);
                            panel.AddComponentParameter(50, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                        tabs.AddMarkupContent(51, "\n                        ");

                        tabs.OpenComponent<MudTabPanel>(52);
                        tabs.AddComponentParameter(53, "Text", "Misc Deductions");
                        tabs.AddAttribute(54, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<EmployeeMiscDeductionsDataGrid>(55);
                            panel.AddComponentParameter(56, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                        tabs.AddMarkupContent(57, "\n                        ");

                        tabs.OpenComponent<MudTabPanel>(58);
                        tabs.AddComponentParameter(59, "Text", "Child Support");
                        tabs.AddAttribute(60, "ChildContent", (RenderFragment)(panel =>
                        {
                            panel.OpenComponent<EmployeeChildSupportDataGrid>(61);
                            panel.AddComponentParameter(62, "Employee", Employee);
                            panel.CloseComponent();
                        }));
                        tabs.CloseComponent();
                    }));
                    paper.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
