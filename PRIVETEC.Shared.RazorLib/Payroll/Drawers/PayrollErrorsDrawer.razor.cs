/*
 * Renders a side drawer that lists payroll payment lines flagged with workplace, pay-rate or
 * salary-hours errors, plus a button to proceed without changes. A parent calls OpenDrawer to show
 * it, and the drawer's OpenChanged callback writes back into IsOpen when the drawer closes itself.
 * BuildRenderTree places the Drawer and a LoadingOverlay side by side; RenderContent builds the
 * body only while open, and RenderTable enumerates three filtered views of the cascaded Payroll on
 * each render. Continue shows the overlay, awaits the parent's ContinuePreview, then hides the
 * overlay and closes the drawer.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public class PayrollErrorsDrawer : ComponentBase
{
    [CascadingParameter, EditorRequired]
    public PayrollDto Payroll { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<Task> ContinuePreview { get; set; } = null!;
    
    /// <summary>
    /// Each error view is a deferred query, re-evaluated every time the table renders, so it
    /// reflects the current Payroll. It pairs every payment with its employee item before
    /// filtering, so an employee with two flagged payments yields two rows.
    /// </summary>
    private IEnumerable<(PayrollEmployeeItemDto, PayrollEmployeePaymentDto)> EmployeeWorkplaceErrors => Payroll.EmployeeItems
        .SelectMany(employeeItem => employeeItem
            .Payments
            .Select(employeePayment => (employeeItem, employeePayment)))
        .Where(x => x.employeePayment.ShowWorkplaceError);
    
    private IEnumerable<(PayrollEmployeeItemDto, PayrollEmployeePaymentDto)> EmployeePayRateErrors => Payroll.EmployeeItems
        .SelectMany(employeeItem => employeeItem
            .Payments
            .Select(employeePayment => (employeeItem, employeePayment)))
        .Where(x => x.employeePayment.ShowPayRateError);
    
    private IEnumerable<(PayrollEmployeeItemDto, PayrollEmployeePaymentDto)> EmployeeSalaryErrors => Payroll.EmployeeItems
        .SelectMany(employeeItem => employeeItem
            .Payments
            .Select(employeePayment => (employeeItem, employeePayment)))
        .Where(x => x.employeePayment.ShowSalaryError);
    
    /// <summary>
    /// Bound to the LoadingOverlay's Loading parameter; true only while Continue awaits
    /// ContinuePreview.
    /// </summary>
    private bool LoadOverlay { get; set; }
    private bool IsOpen { get; set; }

    /// <summary>
    /// Meant to be called from outside this component's own event handlers, so StateHasChanged is
    /// needed to make the drawer appear.
    /// </summary>
    public void OpenDrawer()
    {
        IsOpen = true;
        StateHasChanged();
    }
    
    /// <summary>
    /// The first StateHasChanged shows the overlay before the await. If ContinuePreview throws, the
    /// lines after it do not run, so the overlay stays shown and the drawer stays open.
    /// </summary>
    private async Task Continue()
    {
        LoadOverlay = true;
        StateHasChanged();
        
        await ContinuePreview.Invoke();
        
        LoadOverlay = false;
        IsOpen = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // Keeps IsOpen in step when the Drawer closes itself; because the callback is created with
        // this as receiver, this component re-renders afterwards.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)RenderHeader);
        builder.AddComponentParameter(4, "DrawerContent", (RenderFragment)RenderContent);
        builder.CloseComponent();

        // Rendered after the Drawer, not inside it, so it is shown whenever LoadOverlay is true,
        // independent of the drawer's contents.
        builder.OpenComponent<LoadingOverlay>(5);
        builder.AddComponentParameter(6, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-center gap-3 w-100");
        RenderText(builder, 2, Typo.h5, "fw-bold", "Payroll Errors");
        builder.CloseElement();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column h-100");

        // The body, and with it the error queries, is built only while the drawer is open; when
        // closed only the empty flex container is emitted.
        if (IsOpen)
        {
            builder.OpenElement(2, "div");

            RenderText(builder, 3, Typo.body1, "mb-6", "Review and correct any errors before continuing.");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "readable-sm");
            // These strings pass through RenderText as raw markup, so the b and u tags render as
            // HTML formatting rather than literal text.
            RenderText(builder, 6, Typo.body1, "mb-3",
                "<b>Workplace: </b> Workplace is not set. Earnings is this payment line item <u>will not be saved</u>.");
            RenderText(builder, 7, Typo.body1, "mb-3",
                "<b>Pay Rate: </b> Wage or Salary is not set. Earnings is this payment line item <u>will not be saved</u>.");
            RenderText(builder, 8, Typo.body1, "",
                "<b>Salary Hours: </b> Salary rate is set but no regular hours are set. Ensure this employee does not need to be paid for regular hours worked.");
            builder.CloseElement();

            builder.OpenComponent<MudDivider>(9);
            builder.AddComponentParameter(10, "Class", "my-6");
            builder.CloseComponent();

            builder.OpenComponent<MudSimpleTable>(11);
            builder.AddComponentParameter(12, "Class", "mb-12");
            builder.AddComponentParameter(13, "Elevation", 0);
            builder.AddComponentParameter(14, "ChildContent", (RenderFragment)RenderTable);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "mt-auto");
            builder.OpenComponent<MudButton>(17);
            builder.AddComponentParameter(18, "Variant", Variant.Filled);
            builder.AddComponentParameter(19, "Color", Color.Primary);
            builder.AddComponentParameter(20, "FullWidth", true);
            builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Continue));
            builder.AddComponentParameter(22, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Continue Without Changes")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    private void RenderTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "thead");
        builder.OpenElement(1, "tr");
        RenderHeaderCell(builder, 2, "min-width: 120px;", "Employee");
        RenderHeaderCell(builder, 3, "min-width: 120px;", "Type");
        RenderHeaderCell(builder, 4, null, "Error");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(5, "tbody");
        // The three groups appear in a fixed order: workplace, then pay rate, then salary hours.
        // Each call takes its own outer sequence number and wraps its rows in a region.
        RenderErrorRows(builder, 6, EmployeeWorkplaceErrors, "Workplace",
            "No workplace has been chosen for this employee payment but there are earnings.");
        RenderErrorRows(builder, 7, EmployeePayRateErrors, "Pay Rate",
            "No pay rate has been chosen but there are hours worked.");
        RenderErrorRows(builder, 8, EmployeeSalaryErrors, "Salary Hours",
            "No regular hours have been chosen but this employee is paid a salary.");
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives each call a private sequence space, so every row in the loop can reuse the
    /// numbers 0 to 3 without clashing with sibling calls. An empty sequence produces an empty
    /// region and no rows. The payment half of each pair is discarded; only the employee name is
    /// shown.
    /// </summary>
    private static void RenderErrorRows(RenderTreeBuilder builder, int sequence,
        IEnumerable<(PayrollEmployeeItemDto, PayrollEmployeePaymentDto)> errors, string type, string message)
    {
        builder.OpenRegion(sequence);
        foreach (var (employeeItem, _) in errors)
        {
            builder.OpenElement(0, "tr");
            RenderCell(builder, 1, "pl-0", employeeItem.Employee.Name);
            RenderCell(builder, 2, "pl-0", type);
            RenderCell(builder, 3, "px-0", message);
            builder.CloseElement();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// A null style leaves the Style parameter unset rather than passing null, so the cell keeps
    /// MudTh's default styling; the Error column uses this.
    /// </summary>
    private static void RenderHeaderCell(RenderTreeBuilder builder, int sequence, string? style, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", "pl-0");
        if (style != null)
        {
            builder.AddComponentParameter(2, "Style", style);
        }
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Takes an object so any value can be written with AddContent; the region lets callers pass a
    /// distinct sequence number per cell.
    /// </summary>
    private static void RenderCell(RenderTreeBuilder builder, int sequence, string cssClass, object? value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, value)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Uses AddMarkupContent, so the text is inserted as HTML without encoding.
    /// </summary>
    private static void RenderText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, string markup)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", typo);
        builder.AddComponentParameter(2, "Class", cssClass);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, markup)));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
