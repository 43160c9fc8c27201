/*
 * Code-behind for a Blazor component showing one employee's payment earnings and the timesheet's
 * daily hours for that payment's workplace. Loading the timesheet combines those daily records
 * into the payment's earning hours, dispatches a Fluxor update of the cascaded payroll, then
 * rebuilds the earnings list.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models.Payroll.Timekeeping;
using System.Collections.Generic;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components;

public partial class EmployeePaymentDetails
{
    [Inject]
    public IDispatcher Dispatcher { get; set; }
    [CascadingParameter, EditorRequired]
    private PayrollDto Payroll { get; set; }

    [Parameter, EditorRequired]
    public PayrollEmployeeItemDto EmployeeItem { get; set; }
    [Parameter, EditorRequired]
    public PayrollEmployeePaymentDto EmployeePayment { get; set; }
    [Parameter, EditorRequired]
    public EmployeeTimesheetModel EmployeeTimesheet { get; set; }

    private List<CheckEarning> Earnings { get; set; } = new();
    /// <summary>
    /// Recomputed on every read: days whose total hours are zero are dropped, and a null timesheet
    /// or result gives an empty list.
    /// </summary>
    private List<DailyEarningsHoursRecord> DailyEarningsHours => EmployeeTimesheet?.DailyEarningHoursByWorkplaceAndPeriod(EmployeePayment.Workplace?.WorkplacePId)?.Where(x => x.TotalHours() > 0)?.ToList() ?? new();

    private string TooltipText => EmployeePayment.Workplace is null
        ? "No Workplace Assigned"
        : "Load Timesheet";

    protected override void OnParametersSet()
    {
        // Earnings is a cached list, so it is rebuilt whenever the parent passes new parameters.
        DeconstructEarnings();
        
        base.OnParametersSet();
    }

    private void DeconstructEarnings()
    {
        Earnings = EmployeePayment.Earnings();
    }

    private void LoadTimesheet()
    {
        // Without a workplace there is nothing to load, so this does nothing.
        if (EmployeePayment.Workplace is null) return;

        var hoursRecord = DailyEarningsHours.Combine();

        EmployeePayment.LoadEarningHours(hoursRecord);

        Dispatcher.Dispatch(new UpdatePayrollAction(Payroll));

        // Needed after loading hours, otherwise the cached Earnings would still show the values
        // from before the load.
        DeconstructEarnings();
    }
}
