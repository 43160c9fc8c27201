/*
 * Shows one employee's earnings at a time, with a searchable employee picker that swaps which
 * employee's payments are shown. On first load it fetches earning codes and the employee list only
 * when the shared Fluxor states hold null for them. On a fresh employee fetch it selects the first
 * employee by name and loads that employee's payments. Results are written directly onto the
 * current state objects, so a later instance finds them set and skips the fetches. Picking an
 * employee or reloading the list updates the same state and re-renders, while the overlay or
 * disabled search box covers the wait.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.Payroll.PayrollReport;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.EarningCode;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.PayrollReport.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using PRIVETEC.Shared.Search;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.Reports;

public class EmployeeEarningsDisplay : ComponentBase
{
    [Inject]
    private IState<PRIVETEC.Shared.Client.Store.Store.PayrollReports.EmployeeEarningsReportCase.EmployeeEarningsState> EmployeeEarningsState { get; set; } = null!;
    
    [Inject]
    private IState<EarningCodeState> EarningCodeState { get; set; } = null!;
    
    [Inject]
    private IState<BusinessState> BusinessState { get; set; } = null!;

    [Inject] private EarningCodeQueries EarningCodeQueries { get; set; } = null!;

    [Inject]
    private IPayrollReportService PayrollReportService { get; set; } = null!;
    
    [Inject]
    private PRIVETEC.Shared.Client.Payroll.Employee.IEmployeeService EmployeeService { get; set; } = null!;
    
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Read from the store on every access, so the autocomplete's shown value always follows
    /// whatever EmployeeSelected or OnInitializedAsync last stored.
    /// </summary>
    private EmployeeDto? SelectedEmployee => EmployeeEarningsState.Value.SelectedEmployee;
    
    /// <summary>
    /// While true, the whole grid is replaced by the LoadingData placeholder; only
    /// OnInitializedAsync sets it.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// Unlike LoadingData, this keeps the content rendered and only covers it, so the current
    /// report stays visible while another employee's payments load.
    /// </summary>
    private bool LoadOverlay { get; set; }
    /// <summary>
    /// Disables the search box while GetEmployees is refetching the list it searches.
    /// </summary>
    private bool LoadingEmployees { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor uses to match frames between renders, so a
    /// new frame needs its own unused number rather than a renumbering of the rest.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!LoadingData)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(2);
                gridBuilder.AddComponentParameter(3, "xs", 12);
                gridBuilder.AddAttribute(4, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    // A null or empty employee list both fall through to ObjectNotFound; for
                    // example, a business with zero employees shows the not-found message instead
                    // of the report.
                    if (EmployeeEarningsState.Value.Employees?.Any() ?? false)
                    {
                        itemBuilder.OpenComponent<EmployeeEarningsContent>(5);
                        itemBuilder.AddComponentParameter(6, "Employee", EmployeeEarningsState.Value.SelectedEmployee);
                        itemBuilder.AddComponentParameter(7, "EmployeePayments", EmployeeEarningsState.Value.EmployeePayments);
                        itemBuilder.AddComponentParameter(8, "EarningCodes", EarningCodeState.Value.EarningCodes);
                        // The search box is passed as child content, so EmployeeEarningsContent
                        // decides where it sits inside the report layout.
                        itemBuilder.AddAttribute(9, "ChildContent", (RenderFragment)(searchBuilder =>
                        {
                            searchBuilder.OpenComponent<MudAutocomplete<EmployeeDto>>(10);
                            searchBuilder.AddComponentParameter(11, "Label", "Search Employees");
                            searchBuilder.AddComponentParameter(12, "Immediate", true);
                            searchBuilder.AddComponentParameter(13, "Value", SelectedEmployee);
                            // The cancellation token is dropped; each keystroke runs a full local
                            // search because Immediate is true.
                            searchBuilder.AddComponentParameter(14, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<EmployeeDto>>>((value, token) => SearchEmployees(value)));
                            searchBuilder.AddComponentParameter(15, "ToStringFunc", new Func<EmployeeDto, string>(e => e?.FullName ?? string.Empty));
                            // Caps the dropdown at 50 suggestions even when more employees match.
                            searchBuilder.AddComponentParameter(16, "MaxItems", (int?)50);
                            searchBuilder.AddComponentParameter(17, "Margin", Margin.Dense);
                            searchBuilder.AddComponentParameter(18, "AnchorOrigin", Origin.BottomCenter);
                            searchBuilder.AddComponentParameter(19, "Variant", Variant.Outlined);
                            searchBuilder.AddComponentParameter(20, "SelectValueOnTab", true);
                            searchBuilder.AddComponentParameter(21, "TransformOrigin", Origin.BottomCenter);
                            searchBuilder.AddComponentParameter(22, "Adornment", Adornment.End);
                            searchBuilder.AddComponentParameter(23, "AdornmentColor", Color.Info);
                            searchBuilder.AddComponentParameter(24, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.650 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>".Replace("5.650", "5.65"));
                            // The adornment button refetches the employee list from the service
                            // instead of searching.
                            searchBuilder.AddComponentParameter(25, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, GetEmployees));
                            searchBuilder.AddComponentParameter(26, "Disabled", LoadingEmployees);
                            // Value is passed one way; a pick goes through EmployeeSelected, which
                            // stores it, and the next render feeds it back as Value.
                            searchBuilder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<EmployeeDto>(this, EmployeeSelected));
                            searchBuilder.AddComponentParameter(28, "Style", "width: 100%; max-width: 400px;");
                            // Each suggestion row lists full name, email and public id, so
                            // employees with the same name can still be told apart.
                            searchBuilder.AddAttribute(29, "ItemTemplate", (RenderFragment<EmployeeDto>)(context => templateBuilder =>
                            {
                                templateBuilder.OpenElement(30, "div");
                                templateBuilder.AddAttribute(31, "class", "w-100");
                                templateBuilder.OpenComponent<MudText>(32);
                                templateBuilder.AddComponentParameter(33, "Typo", Typo.body1);
                                templateBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(35, context?.FullName)));
                                templateBuilder.CloseComponent();
                                templateBuilder.AddMarkupContent(36, "\n");
                                templateBuilder.OpenComponent<MudText>(37);
                                templateBuilder.AddComponentParameter(38, "Typo", Typo.body2);
                                templateBuilder.AddAttribute(39, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(40, context?.Email)));
                                templateBuilder.CloseComponent();
                                templateBuilder.AddMarkupContent(41, "\n");
                                templateBuilder.OpenComponent<MudText>(42);
                                templateBuilder.AddComponentParameter(43, "Typo", Typo.body2);
                                templateBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(45, (object?)context?.PublicId)));
                                templateBuilder.CloseComponent();
                                templateBuilder.CloseElement();
                            }));
                            searchBuilder.CloseComponent();
                        }));
                        itemBuilder.CloseComponent();
                        // Returning here keeps the ObjectNotFound frames below from also being
                        // added.
                        return;
                    }

                    itemBuilder.OpenComponent<ObjectNotFound>(46);
                    itemBuilder.AddComponentParameter(47, "ObjectName", "Employees");
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<LoadingData>(48);
            builder.CloseComponent();
        }

        // Rendered outside the branch so the overlay exists in both the loading and loaded states.
        builder.OpenComponent<LoadingOverlay>(49);
        builder.AddComponentParameter(50, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Set before the first await so the first render, which Blazor runs when the method
        // yields, shows the placeholder.
        LoadingData = true;
        
        // Earning codes are fetched only when the store has none yet.
        if(EarningCodeState.Value.EarningCodes is null)
        {
            await EarningCodeQueries.GetAll(null, false, true);
        }

        EmployeeDto? employee = null;

        // Only a fresh fetch picks an initial employee; when the list is already in the store,
        // employee stays null and the earlier selection and payments are reused.
        if (EmployeeEarningsState.Value.Employees is null)
        {
            GetAllEmployeesRequest request = new()
            {
                BusinessPId = BusinessState.Value.SelectedBusiness?.PublicId
            };

            // Sorted by full name so the default selection and the list order are both
            // alphabetical.
            var employees = (await EmployeeService.GetAll(request)).Data
                .OrderBy(x => x.FullName)
                .ToList();

            EmployeeEarningsState.Value.Employees = employees;
            employee = employees.FirstOrDefault();
        }
        
        // Also skipped when the fetched list is empty, since FirstOrDefault then returns null and
        // no earnings request is made.
        if(employee is not null)
        {
            EmployeeEarningsState.Value.SelectedEmployee = employee;
            
            // The business id is null when no business is selected, and it is passed on as is.
            var result = await PayrollReportService.EmployeeEarnings(BusinessState.Value.SelectedBusiness?.PublicId, employee.PublicId);
            EmployeeEarningsState.Value.EmployeePayments = result.Data.EmployeePayments;
        }
        
        LoadingData = false;
        
        await base.OnInitializedAsync();
    }
    
    /// <summary>
    /// Filters the list already held in the store, so no request is made per keystroke.
    /// </summary>
    private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string searchString)
    {
        return EmployeeSearch.Search(EmployeeEarningsState.Value.Employees, searchString);
    }

    private async Task GetEmployees()
    {
        // Because the callback targets this component, Blazor re-renders at the first await, so
        // the search box shows as disabled during the fetch.
        LoadingEmployees = true;
        
        GetAllEmployeesRequest request = new()
        {
            BusinessPId = BusinessState.Value.SelectedBusiness?.PublicId
        };

        var employees = (await EmployeeService.GetAll(request)).Data
            .OrderBy(x => x.FullName)
            .ToList();

        // Only the list is replaced; the selected employee and the payments shown stay as they
        // were.
        EmployeeEarningsState.Value.Employees = employees;
        LoadingEmployees = false;
        StateHasChanged();
    }
    
    
    private async Task EmployeeSelected(EmployeeDto? employee)
    {
        // Clearing the search box yields null, which is ignored, so the previous employee's report
        // stays.
        if(employee is null) return;
        LoadOverlay = true;
        // The selection is stored before the fetch, so the new name appears while the overlay
        // still covers the previous employee's payments.
        EmployeeEarningsState.Value.SelectedEmployee = employee;
        
        var result = await PayrollReportService.EmployeeEarnings(BusinessState.Value.SelectedBusiness?.PublicId, employee.PublicId);
        EmployeeEarningsState.Value.EmployeePayments = result.Data.EmployeePayments;
        
        LoadOverlay = false;
        StateHasChanged();
    }

}
