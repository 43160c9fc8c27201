/*
 * Displays an employee's payment details and timesheet in a drawer, and the drawer is opened by
 * calling OpenDrawer on a reference to this component. OpenDrawer stores the item and payment,
 * which opens the drawer through IsOpen, then shows a loading indicator while
 * EmployeeTimesheetQueries fetches the timesheet. Once loading ends, EmployeePaymentDetails is
 * rendered. When the Drawer reports it has closed, the IsOpen setter clears all three fields, and
 * those null fields are what keep it closed.
 */
using PRIVETEC.Shared.Client.Store.Queries.Timekeeping;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using LoadingDataIndicator = PRIVETEC.Shared.RazorLib.Shared.Components.LoadingData;

namespace PRIVETEC.Shared.RazorLib.Payroll.Drawers;

public class ViewAggregateEarningDrawer : ComponentBase
{
    [Inject]
    public EmployeeTimesheetQueries EmployeeTimesheetQueries { get; set; } = null!;

    private PayrollEmployeeItemDto? EmployeeItem { get; set; }
    private PayrollEmployeePaymentDto? EmployeePayment { get; set; }
    private EmployeeTimesheetModel? EmployeeTimesheet { get; set; }
    private bool LoadingData { get; set; } = false;

    /// <summary>
    /// The open state is derived rather than stored: the drawer is open only while both the item
    /// and the payment are set. Setting false clears all three fields, while setting true leaves
    /// them unchanged, so true alone cannot open an empty drawer.
    /// </summary>
    private bool IsOpen
    {
        get => EmployeeItem is not null && EmployeePayment is not null;
        set
        {
            EmployeeItem = value ? EmployeeItem : null;
            EmployeePayment = value ? EmployeePayment : null;
            EmployeeTimesheet = value ? EmployeeTimesheet : null;
        }
    }

    public async Task OpenDrawer(PayrollEmployeeItemDto employeeItem, PayrollEmployeePaymentDto employeePayment)
    {
        LoadingData = true;

        EmployeeItem = employeeItem;
        EmployeePayment = employeePayment;
        EmployeeTimesheet = null;
        // This renders before the await so that the drawer appears at once with the loading
        // indicator while the query runs.
        StateHasChanged();

        var response = await EmployeeTimesheetQueries.Get(
            employeeItem.Employee.EmployeePId, true);

        // Suppose the drawer is closed, or reopened for another item, before this query returns.
        // EmployeeItem then no longer refers to this call's argument, so the response is dropped.
        // For example, opening A and then B leaves B's timesheet in place rather than A's.
        if (!ReferenceEquals(EmployeeItem, employeeItem))
            return;

        // On a failed query the timesheet stays as it was, which is null since it is cleared on
        // open, and the details render without it.
        if (response.Succeeded)
            EmployeeTimesheet = response.Data;

        LoadingData = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 4–10 and 12–19 inside the fragments continue the outer numbering (0–3,
        // 11), which gives every frame a distinct fixed number.
        RenderFragment headerContent = header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            RenderFragment titleContent = title => title.AddContent(10, "Earnings Details");
            header.AddAttribute(9, "ChildContent", titleContent);
            header.CloseComponent();
            header.CloseElement();
        };

        RenderFragment drawerContent = content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            // While loading, only the indicator shows. Afterwards the details render only if both
            // required values are still set, and EmployeeTimesheet may be null.
            if (!LoadingData)
            {
                if (EmployeeItem is not null && EmployeePayment is not null)
                {
                    content.OpenComponent<EmployeePaymentDetails>(14);
                    content.AddComponentParameter(15, "EmployeeItem", EmployeeItem);
                    content.AddComponentParameter(16, "EmployeePayment", EmployeePayment);
                    content.AddComponentParameter(17, "EmployeeTimesheet", EmployeeTimesheet);
                    content.CloseComponent();
                }
            }
            else
            {
                content.OpenComponent<LoadingDataIndicator>(18);
                content.AddComponentParameter(19, "Size", MudBlazor.Size.Medium);
                content.CloseComponent();
            }
            content.CloseElement();
        };

        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // The Drawer's close request is routed into the IsOpen setter. The callback is bound to
        // this component, so it re-renders after the value changes.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", headerContent);
        builder.AddAttribute(11, "DrawerContent", drawerContent);
        builder.CloseComponent();
    }
}
