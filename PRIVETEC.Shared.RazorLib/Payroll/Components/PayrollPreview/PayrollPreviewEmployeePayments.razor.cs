/*
 * Renders a payroll's items as a MudBlazor table inside a paper card. The table is followed by a
 * detail drawer and a loading overlay. Each row looks up its employee in the Employees parameter
 * by CheckEmployeeId to show a name, and falls back to the raw id with a warning tooltip. The last
 * column offers a paper-check download, which shows the overlay while the query runs, and a
 * details button that opens the drawer through a reference captured at render time. All markup is
 * built by hand in the render tree rather than in Razor markup.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Payroll.Components.CheckNumber;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Payroll.Earning;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.PayrollPreview;

/// <summary>
/// Every frame gets a fixed, hand-picked sequence number. Blazor's diffing matches frames across
/// renders by these numbers, so they must stay constant and distinct within each builder.
/// </summary>
public class PayrollPreviewEmployeePayments : ComponentBase
{
    /// <summary>
    /// Raw SVG path markup passed as the Icon parameter of MudIcon and MudIconButton.
    /// </summary>
    private const string InfoIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>";
    private const string DownloadIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 9h-4V3H9v6H5l7 7 7-7zM5 18v2h14v-2H5z\"/>";
    private const string SearchIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    /// <summary>
    /// Used only by DownloadPaperCheck.
    /// </summary>
    [Inject]
    public PayrollItemQueries PayrollItemQueries { get; set; } = null!;

    [Parameter, EditorRequired] 
    public CheckPayroll Payroll { get; set; } = null!;
    
    /// <summary>
    /// Lookup table for row names and for the employee handed to the details drawer, matched on
    /// CheckEmployeeId against each item's EmployeeId.
    /// </summary>
    [Parameter, EditorRequired] 
    public List<PayrollEmployee> Employees { get; set; } = null!;
    
    [Parameter, EditorRequired] 
    public List<EarningCodeDto> EarningCodes { get; set; } = null!;

    /// <summary>
    /// Marked EditorRequired but defaults to false, so an omitted value hides the download button.
    /// </summary>
    [Parameter, EditorRequired]
    public bool AllowPaperCheckDownload { get; set; } = false;
    
    [Parameter, EditorRequired]
    public bool AllowCheckNumberUpdate { get; set; } = false;

    /// <summary>
    /// Drives the LoadingOverlay and is switched on and off around the paper-check query.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;
    
    /// <summary>
    /// Filled by the reference capture in BuildRenderTree, so it stays null until the first render
    /// has finished.
    /// </summary>
    private ViewPayrollItemDrawer? _viewPayrollItemDrawer;

    /// <summary>
    /// Emits three sibling components: the payments paper, the drawer and the overlay. The drawer
    /// and overlay sit outside the paper.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddComponentParameter(1, "Class", "pa-5 mt-12");
        builder.AddComponentParameter(2, "Elevation", 5);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderPaymentsPaper);
        builder.CloseComponent();

        builder.OpenComponent<ViewPayrollItemDrawer>(157);
        builder.AddComponentParameter(158, "AllowCheckNumberUpdate", AllowCheckNumberUpdate);
        builder.AddComponentParameter(159, "EarningCodes", EarningCodes);
        builder.AddComponentReferenceCapture(160, value => _viewPayrollItemDrawer = (ViewPayrollItemDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(162);
        builder.AddComponentParameter(163, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderPaymentsPaper(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Typo", Typo.h6);
        // Falls back to 0 when Items is null, so the title reads "Employee Payments (0)" instead
        // of throwing.
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(title =>
            title.AddContent(7, $"Employee Payments ({Payroll.Items?.Count ?? 0})")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(11);
        builder.AddComponentParameter(12, "Class", "mt-1 mb-3");
        builder.CloseComponent();

        builder.OpenComponent<MudTable<CheckPayrollItem>>(14);
        builder.AddComponentParameter(15, "Class", "mt-8 mb-1");
        // Substitutes an empty list so the table always receives a non-null Items sequence, even
        // when the payroll has no items.
        builder.AddComponentParameter(16, "Items", (IEnumerable<CheckPayrollItem>)(Payroll.Items ?? new List<CheckPayrollItem>()));
        builder.AddComponentParameter(17, "Hover", false);
        builder.AddComponentParameter(18, "Dense", false);
        builder.AddComponentParameter(19, "Elevation", 0);
        builder.AddAttribute(20, "HeaderContent", (RenderFragment)RenderHeader);
        // RowTemplate is curried: MudTable supplies the item, and the returned fragment writes the
        // cells through RenderRow.
        builder.AddAttribute(66, "RowTemplate", (RenderFragment<CheckPayrollItem>)(item => row => RenderRow(row, item)));
        builder.CloseComponent();

        // The table still renders its header when empty; this centred message is added below it.
        if (Payroll.Items == null || Payroll.Items.Count == 0)
        {
            builder.OpenComponent<MudText>(150);
            builder.AddComponentParameter(151, "Class", "mt-8 mb-7");
            builder.AddComponentParameter(152, "Typo", Typo.h6);
            builder.AddComponentParameter(153, "Align", Align.Center);
            builder.AddAttribute(154, "ChildContent", (RenderFragment)(text => text.AddContent(155, "No Employee Payments")));
            builder.CloseComponent();
        }
    }

    /// <summary>
    /// Seven columns at 13.5% plus the actions column at 5.5% add up to exactly 100%.
    /// </summary>
    private static void RenderHeader(RenderTreeBuilder builder)
    {
        // Sequences step by 6 because AddHeaderCell consumes sequence through sequence+4. For
        // example, 21 uses 21–25 and the next cell starts at 27, leaving no overlap.
        AddHeaderCell(builder, 21, "Name", "13.5%");
        AddHeaderCell(builder, 27, "Payment Method", "13.5%");
        AddHeaderCell(builder, 33, "Status", "13.5%");
        AddHeaderCell(builder, 39, "Net Pay", "13.5%");
        AddHeaderCell(builder, 45, "Gross Pay", "13.5%");
        AddHeaderCell(builder, 51, "Reimbursement", "13.5%");
        AddHeaderCell(builder, 57, "Check #", "13.5%");
        AddHeaderCell(builder, 63, null, "5.5%");
    }

    private static void AddHeaderCell(RenderTreeBuilder builder, int sequence, string? title, string width)
    {
        builder.OpenComponent<MudTh>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "pl-0");
        builder.AddComponentParameter(sequence + 2, "Style", $"width: {width};");
        // A null title leaves the header cell empty; the actions column relies on this.
        if (title != null)
        {
            builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(cell => cell.AddContent(sequence + 4, title)));
        }
        builder.CloseComponent();
    }

    private void RenderRow(RenderTreeBuilder builder, CheckPayrollItem item)
    {
        builder.OpenComponent<MudTd>(67);
        builder.AddComponentParameter(68, "DataLabel", "Name");
        builder.AddComponentParameter(69, "class", "pl-0");
        builder.AddAttribute(70, "ChildContent", (RenderFragment)(cell => RenderEmployeeName(cell, item)));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(87);
        builder.AddComponentParameter(88, "DataLabel", "Payment Method");
        builder.AddComponentParameter(89, "Class", "pl-0");
        // Description() comes from the shared enum extensions and turns the payment method into
        // display text.
        builder.AddAttribute(90, "ChildContent", (RenderFragment)(cell => cell.AddContent(91, item.PaymentMethod.Description())));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(93);
        builder.AddComponentParameter(94, "DataLabel", "Status");
        builder.AddComponentParameter(95, "Class", "pl-0");
        builder.AddAttribute(96, "ChildContent", (RenderFragment)(cell =>
        {
            cell.OpenComponent<MudChip<string>>(97);
            cell.AddComponentParameter(98, "Class", "ma-0");
            // The chip colour is picked per status by PayrollChips, while the label shows the
            // status description.
            cell.AddComponentParameter(99, "Color", PayrollChips.PayrollStatus(item.Status));
            cell.AddComponentParameter(100, "Size", Size.Small);
            cell.AddComponentParameter(101, "Label", true);
            cell.AddAttribute(102, "ChildContent", (RenderFragment)(chip => chip.AddContent(103, item.Status.Description())));
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(105);
        builder.AddComponentParameter(106, "Class", "pl-0");
        // A null NetPay yields null content and an empty cell. "C" formats as currency in the
        // current culture.
        builder.AddAttribute(107, "ChildContent", (RenderFragment)(cell => cell.AddContent(108, item.NetPay?.ToString("C"))));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(110);
        builder.AddComponentParameter(111, "Class", "pl-0");
        builder.AddAttribute(112, "ChildContent", (RenderFragment)(cell =>
            cell.AddContent(113, item.Earnings.Sum(x => x.Amount.GetValueOrDefault()).ToString("C"))));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(115);
        builder.AddComponentParameter(116, "Class", "pl-0");
        builder.AddAttribute(117, "ChildContent", (RenderFragment)(cell =>
            cell.AddContent(118, item.Reimbursements.Sum(x => x.Amount.GetValueOrDefault()).ToString("C"))));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(120);
        builder.AddComponentParameter(121, "Class", "pl-0");
        builder.AddAttribute(122, "ChildContent", (RenderFragment)(cell =>
        {
            // EmployeePaymentCheckNumber receives the item and whether editing is allowed, so
            // editing follows this component's AllowCheckNumberUpdate.
            cell.OpenComponent<EmployeePaymentCheckNumber>(123);
            cell.AddComponentParameter(124, "PayrollItem", item);
            cell.AddComponentParameter(125, "AllowUpdate", AllowCheckNumberUpdate);
            cell.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudTd>(127);
        builder.AddComponentParameter(128, "Class", "pl-0");
        builder.AddAttribute(129, "ChildContent", (RenderFragment)(cell => RenderActions(cell, item)));
        builder.CloseComponent();
    }

    private void RenderEmployeeName(RenderTreeBuilder builder, CheckPayrollItem item)
    {
        // Returns the first employee whose CheckEmployeeId equals the item's EmployeeId, or null
        // when none matches.
        var employee = FindEmployee(item.EmployeeId);
        if (employee != null)
        {
            builder.OpenElement(71, "div");
            builder.AddContent(72, employee.Name);
            builder.CloseElement();
            return;
        }

        // Fallback layout: the raw EmployeeId followed by an info icon whose tooltip explains that
        // the name was not found.
        builder.OpenElement(73, "div");
        builder.AddAttribute(74, "class", "d-flex");
        builder.OpenElement(75, "div");
        builder.AddContent(76, item.EmployeeId);
        builder.CloseElement();
        builder.OpenComponent<MudTooltip>(78);
        builder.AddComponentParameter(79, "Text", "Error: Could not find Employee name. Displaying Id instead.");
        builder.AddAttribute(80, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIcon>(81);
            tooltip.AddComponentParameter(82, "Class", "ml-1");
            tooltip.AddComponentParameter(83, "Icon", InfoIcon);
            tooltip.AddComponentParameter(84, "Color", Color.Info);
            tooltip.AddComponentParameter(85, "Size", Size.Small);
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void RenderActions(RenderTreeBuilder builder, CheckPayrollItem item)
    {
        builder.OpenElement(130, "div");
        builder.AddAttribute(131, "class", "d-flex justify-end gap-4");
        // The download button appears only when all three hold: downloads are allowed, the item is
        // paid manually, and the payroll has left Draft status.
        if (AllowPaperCheckDownload && item.PaymentMethod == CheckPaymentMethod.Manual && Payroll.Status != CheckPayrollStatus.Draft)
        {
            AddIconButton(builder, 132, "Download Paper Check", DownloadIcon,
                EventCallback.Factory.Create<MouseEventArgs>(this, () => DownloadPaperCheck(item.Id)));
        }
        // View Details is always rendered. It resolves the employee again at click time, not at
        // render time.
        AddIconButton(builder, 141, "View Details", SearchIcon,
            EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewDetails(FindEmployee(item.EmployeeId)!, item)));
        builder.CloseElement();
    }

    /// <summary>
    /// Consumes nine sequence numbers, from sequence to sequence+8. This is why the two callers
    /// start at 132 and 141.
    /// </summary>
    private static void AddIconButton(RenderTreeBuilder builder, int sequence, string text, string icon, EventCallback<MouseEventArgs> onClick)
    {
        builder.OpenComponent<MudTooltip>(sequence);
        builder.AddComponentParameter(sequence + 1, "Text", text);
        builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIconButton>(sequence + 3);
            tooltip.AddComponentParameter(sequence + 4, "Icon", icon);
            tooltip.AddComponentParameter(sequence + 5, "Color", Color.Info);
            tooltip.AddComponentParameter(sequence + 6, "Size", Size.Small);
            tooltip.AddComponentParameter(sequence + 7, "OnClick", onClick);
            tooltip.AddComponentParameter(sequence + 8, "Variant", Variant.Filled);
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private async Task DownloadPaperCheck(string checkEmployeeId)
    {
        // StateHasChanged is called on both sides of the await so the overlay renders while the
        // query is pending and clears once it completes.
        LoadOverlay = true;
        StateHasChanged();
        
        await PayrollItemQueries.PaperCheck(checkEmployeeId, false);
        
        LoadOverlay = false;
        StateHasChanged();
    }

    private void ViewDetails(PayrollEmployee employee, CheckPayrollItem payrollItem)
    {
        // Delegates to the drawer instance captured during rendering, passing the employee and
        // item for that row.
        _viewPayrollItemDrawer!.OpenDrawer(employee, payrollItem);
    }

    private PayrollEmployee? FindEmployee(string checkEmployeeId)
    {
        // If several employees share a CheckEmployeeId, the first in list order wins.
        return Employees.FirstOrDefault(x => x.CheckEmployeeId == checkEmployeeId);
    }
}
