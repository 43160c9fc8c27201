/*
 * Form that takes the payroll from a cascading parameter, supports two-way binding of the
 * AdjustPeriodStart flag, and hands submission to the parent through OnSubmitAsync.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Forms;

#pragma warning disable CA1050
public partial class LoadTimesheetsForm : ComponentBase
{
    [CascadingParameter, EditorRequired]
    private PayrollDto Payroll { get; set; } = null!;
    
    [Parameter, EditorRequired]
    public bool AdjustPeriodStart { get; set; }
    
    [Parameter]
    public EventCallback<bool> AdjustPeriodStartChanged { get; set; }
    
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; }
    
    [Parameter, EditorRequired]
    public string ButtonText { get; set; }
    
    /// <summary>
    /// Recomputed on each read from the cascaded payroll and the bound flag, so nothing is cached.
    /// </summary>
    private DateTime? AdjustedPeriodStart
    {
        get
        {
            // Null when adjustment is off.
            if (!AdjustPeriodStart)
                return null;

            return Payroll.PeriodStart
                .ToDateTimeZeroed()
                .PreviousDay(DayOfWeek.Sunday);
        }
    }
}
