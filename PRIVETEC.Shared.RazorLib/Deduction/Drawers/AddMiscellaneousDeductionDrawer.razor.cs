/*
 * Renders a drawer for adding a miscellaneous deduction. The employee comes either from the
 * Employee parameter or from an autocomplete over the employee list kept in Fluxor state. Callers
 * open it through OpenDrawer, which creates the pending CheckDeduction, fetches employees only
 * when none is fixed and none is cached, and then shows the autocomplete and MiscDeductionForm.
 * Submitting the form calls Create, which hands the deduction to MiscellaneousDeductionCommands
 * and closes the drawer if the command succeeds. Open and closed are not tracked by a flag of
 * their own but follow from whether a pending deduction exists.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Requests.Payroll.Employee;
using PRIVETEC.Shared.Search;
using PRIVETEC.Shared.RazorLib.Deduction.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Deduction.Drawers;

public class AddMiscellaneousDeductionDrawer : FluxorComponent
{
    [Inject]
    public IState<EmployeeState> EmployeeState { get; set; }

    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; }

    [Inject]
    public MiscellaneousDeductionCommands MiscellaneousDeductionCommands { get; set; }

    /// <summary>
    /// A non-null employee fixes the assignment and disables the autocomplete; null leaves the
    /// choice to the user.
    /// </summary>
    [Parameter]
    public EmployeeDto? Employee { get; set; }


    /// <summary>
    /// The deduction in progress; it is null exactly when the drawer is closed, so closing also
    /// throws away anything entered.
    /// </summary>
    private CheckDeduction? Deduction { get; set; }
    /// <summary>
    /// Set while employees are fetched; disables the autocomplete and shows an indeterminate
    /// progress bar beneath it.
    /// </summary>
    private bool LoadEmployees { get; set; } = false;
    /// <summary>
    /// Set for the length of OpenDrawer; the drawer body shows only the LoadingData component
    /// meanwhile.
    /// </summary>
    private bool LoadingData { get; set; } = false;
    /// <summary>
    /// Shows the LoadingOverlay while Create awaits the add command.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;

    private bool IsOpen
    {
        get => Deduction is not null;
        // Setting true creates a new Miscellaneous deduction tied to the Employee parameter's id,
        // or to no id; setting false clears it.
        set => Deduction = value
            ? new CheckDeduction(Employee?.CheckEmployeeId, CheckDeductionType.Miscellaneous)
            : null;
    }
    
    private EmployeeDto? SelectedEmployee
    {
        // The Employee parameter takes priority; otherwise the cached list is searched for the id
        // held on the deduction, returning null when the list is absent or nothing matches.
        get => 
            Employee ?? 
            EmployeeState.Value.Employees?.FirstOrDefault(x => x.CheckEmployeeId == Deduction?.Employee);
        set
        {
            // Ignores a selection when no deduction is pending, since there is nothing to write it
            // to.
            if (Deduction is null)
                return;
                
            // Stores just the employee's id; a cleared selection stores null.
            Deduction.Employee = value?.CheckEmployeeId;
        }
    }

    // -----------------------------------------
    // Opening the drawer
    // -----------------------------------------
    public async Task OpenDrawer()
    {
        IsOpen = true; 
        LoadingData = true;
        // Forces a render so the drawer appears with its loading component before awaiting the
        // fetch.
        StateHasChanged();

        // Fetches only when no employee is fixed and EmployeeState holds no list; a list loaded
        // earlier is reused.
        if (Employee is null && EmployeeState.Value.Employees is null)
        {
            await GetEmployees();
        }

        // Replaces the pending deduction once loading ends, using SelectedEmployee's id, which
        // equals the Employee parameter's id when one was passed.
        Deduction = new CheckDeduction(SelectedEmployee?.CheckEmployeeId, CheckDeductionType.Miscellaneous);

        LoadingData = false;
        StateHasChanged();
    }

    // -----------------------------------------
    // Load the employees for the autocomplete
    // -----------------------------------------
    private async Task GetEmployees()
    {
        // The autocomplete's adornment click calls this too, giving a manual reload; results go
        // into EmployeeState, whose change makes FluxorComponent re-render.
        LoadEmployees = true;
        var request = new GetAllEmployeesRequest();
        await EmployeeQueries.GetAll(request, false, true);
        LoadEmployees = false;
    }

    // -----------------------------------------
    // Create the new deduction
    // -----------------------------------------
    private async Task Create()
    {
        // Ignores a submit once the drawer has been closed.
        if (Deduction is null) return;

        LoadOverlay = true;
        // Renders first so the overlay covers the drawer for the whole request.
        StateHasChanged();
        var result = await MiscellaneousDeductionCommands.Add(Deduction, true, true);

        // A successful add clears Deduction, closing the drawer and removing the form; a failed
        // one leaves the drawer open with the entered values.
        if (result.Succeeded)
        {
            // close the drawer
            IsOpen = false;
        }

        LoadOverlay = false;
        StateHasChanged();
    }

    // -----------------------------------------
    // For the autocomplete
    // -----------------------------------------
    private async Task<IEnumerable<EmployeeDto>> SearchEmployees(string value)
    {
        // Matches the typed text against the employee list in EmployeeState via EmployeeSearch;
        // the method completes without awaiting.
        return EmployeeSearch
            .Search(EmployeeState.Value.Employees, value);
    }

    // -----------------------------------------
    // Layout
    // -----------------------------------------
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Every sequence number is a constant tied to its source position, which Blazor's diffing
        // relies on; conditional parts such as the progress bar at 35 to 37 keep their own
        // numbers, so new markup needs new unused numbers.
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // When the drawer closes itself, IsOpen becomes false and the pending deduction is
        // dropped; a true value would start a fresh one.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Add Misc Deduction")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            // The loading component stands in for the body during OpenDrawer; after that the form
            // renders only if a deduction is pending.
            if (!LoadingData)
            {
                if (Deduction is not null)
                {
                    content.OpenElement(14, "div");
                    content.AddAttribute(15, "class", "mb-12");
                    content.OpenComponent<MudAutocomplete<EmployeeDto>>(16);
                    content.AddComponentParameter(17, "Label", "Assigned Employee");
                    content.AddComponentParameter(18, "Required", true);
                    content.AddComponentParameter(19, "Immediate", true);
                    // Wraps SearchEmployees to fit the autocomplete's search delegate, which also
                    // passes a CancellationToken.
                    content.AddComponentParameter(20, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<EmployeeDto>>>((value, token) => SearchEmployees(value)));
                    content.AddComponentParameter(21, "ToStringFunc", new Func<EmployeeDto, string>(e => e.FullName));
                    // Shows at most 50 suggestions.
                    content.AddComponentParameter(22, "MaxItems", (int?)50);
                    content.AddComponentParameter(23, "Margin", Margin.Dense);
                    content.AddComponentParameter(24, "AnchorOrigin", Origin.BottomCenter);
                    content.AddComponentParameter(25, "Variant", Variant.Outlined);
                    content.AddComponentParameter(26, "SelectValueOnTab", true);
                    content.AddComponentParameter(27, "TransformOrigin", Origin.BottomCenter);
                    content.AddComponentParameter(28, "Adornment", Adornment.End);
                    content.AddComponentParameter(29, "AdornmentColor", Color.Info);
                    content.AddComponentParameter(30, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>");
                    content.AddComponentParameter(31, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, GetEmployees));
                    // Locked during a reload and whenever the Employee parameter already decides
                    // the employee.
                    content.AddComponentParameter(32, "Disabled", LoadEmployees || Employee is not null);
                    content.AddComponentParameter(33, "Value", SelectedEmployee);
                    // A selection flows back to the deduction through SelectedEmployee's setter.
                    content.AddComponentParameter(34, "ValueChanged", EventCallback.Factory.Create<EmployeeDto>(this, value => SelectedEmployee = value));
                    content.CloseComponent();
                    if (LoadEmployees)
                    {
                        content.OpenComponent<MudProgressLinear>(35);
                        content.AddComponentParameter(36, "Color", Color.Primary);
                        content.AddComponentParameter(37, "Indeterminate", true);
                        content.CloseComponent();
                    }
                    content.CloseElement();
                    content.OpenComponent<MiscDeductionForm>(38);
                    // MiscDeductionForm binds to the pending CheckDeduction, and its submit calls
                    // Create, which sends that same object.
                    content.AddComponentParameter(39, "Deduction", Deduction);
                    content.AddComponentParameter(40, "OnSubmitAsync", new Func<Task>(Create));
                    content.AddComponentParameter(41, "ButtonText", "Add Deduction");
                    content.CloseComponent();
                }
            }
            else
            {
                content.OpenComponent<LoadingData>(42);
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(43, "\n\n");
        // Sits outside the drawer and shows whenever LoadOverlay is true.
        builder.OpenComponent<LoadingOverlay>(44);
        builder.AddComponentParameter(45, "Loading", LoadOverlay);
        builder.CloseComponent();
    }
}
