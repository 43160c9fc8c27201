/*
 * Displays one payroll employee item and its timesheet in a drawer, and the drawer is opened by
 * calling OpenDrawer on a reference to this component. OpenDrawer sets the item, which opens the
 * drawer, then shows a loading indicator while the timesheet is fetched through
 * EmployeeTimesheetQueries. Afterwards it renders EmployeeItemDetails. When the Drawer reports it
 * has closed, the IsOpen setter clears the item and the timesheet.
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

public class ViewEmployeeItemDrawer : ComponentBase
{
    [Inject]
    public EmployeeTimesheetQueries EmployeeTimesheetQueries { get; set; } = null!;

    private PayrollEmployeeItemDto? EmployeeItem { get; set; }
    private EmployeeTimesheetModel? EmployeeTimesheet { get; set; }
    private bool LoadingData { get; set; } = false;

    /// <summary>
    /// The drawer counts as open whenever EmployeeItem is set. Setting false clears both fields,
    /// while setting true changes nothing.
    /// </summary>
    private bool IsOpen
    {
        get => EmployeeItem is not null;
        set
        {
            EmployeeItem = value ? EmployeeItem : null;
            EmployeeTimesheet = value ? EmployeeTimesheet : null;
        }
    }

    public async Task OpenDrawer(PayrollEmployeeItemDto employeeItem)
    {
        LoadingData = true;

        // EmployeeTimesheet is left as it is here. Closing through IsOpen nulls it, and only a
        // successful query below replaces it.
        EmployeeItem = employeeItem;
        // This renders before the await so that the drawer opens showing the loading indicator.
        StateHasChanged();

        var response = await EmployeeTimesheetQueries.Get(
            employeeItem.Employee.EmployeePId, true);

        // If the query fails, the details render with whatever timesheet is currently held, which
        // is null after a close.
        if (response.Succeeded)
            EmployeeTimesheet = response.Data;

        LoadingData = false;
        StateHasChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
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
            // The details appear only once loading ends and an item is set. The indicator below is
            // given no Size parameter.
            if (!LoadingData)
            {
                if (EmployeeItem is not null)
                {
                    content.OpenComponent<EmployeeItemDetails>(14);
                    content.AddComponentParameter(15, "EmployeeItem", EmployeeItem);
                    content.AddComponentParameter(16, "EmployeeTimesheet", EmployeeTimesheet);
                    content.CloseComponent();
                }
            }
            else
            {
                content.OpenComponent<LoadingDataIndicator>(17);
                content.CloseComponent();
            }
            content.CloseElement();
        };

        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        // This passes the Drawer's open or close change into the IsOpen setter, with this
        // component as the callback receiver so that it re-renders.
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddAttribute(3, "HeaderContent", headerContent);
        builder.AddAttribute(11, "DrawerContent", drawerContent);
        builder.CloseComponent();
    }
}
