/*
 * Edits a requested change to a timecard break by splitting its new start and end instants into
 * separate date and time-of-day values for the form. The four private properties read and write
 * ChangeRequest.NewBreakStart and NewBreakEnd directly, so ChangeRequest is the only state they
 * share. Values are shown in the timecard's workplace offset, and a rebuilt value is converted
 * back to the offset it was already stored in. A time takes effect only once a date exists, so the
 * date has to be picked first.
 */
using Fluxor;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.Enums.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

public partial class EmployeeTimecardBreakChangeRequestForm : ComponentBase
{
	/// <summary>
	/// WorkplaceOffset from this timecard drives how every date and time property shows and
	/// rebuilds values, so both Timecard and ChangeRequest must be set before those properties are
	/// read.
	/// </summary>
	[Parameter, EditorRequired]
	public EmployeeTimecardDto Timecard { get; set; } = null!;

	[Parameter, EditorRequired]
	public AddEmployeeTimecardBreakChangeRequest ChangeRequest { get; set; } = null!;

	[Parameter, EditorRequired]
	public Func<Task> OnSubmitAsync { get; set; }

	[Parameter, EditorRequired]
    public Action OnCancel { get; set; }

	[Parameter, EditorRequired]
	public string SubmitText { get; set; } = null!;

	[Parameter, EditorRequired]
	public string CancelText { get; set; } = null!;

	/// <summary>
	/// The getter converts to the workplace offset before taking the date, so 23:30 +00:00 with a
	/// +02:00 workplace shows the following day.
	/// </summary>
	private DateTime? BreakStartDate
    {
        get => ChangeRequest.NewBreakStart?.ToOffset(Timecard.WorkplaceOffset).Date;
        // Setting a date rebuilds the instant from the chosen day plus the current time, or
        // midnight if no time is set yet. The day and time are read in the workplace offset and the
        // result is converted back to the stored offset, or kept in the workplace offset when
        // nothing is stored. A null date leaves the existing start unchanged.
        set => ChangeRequest.NewBreakStart = value is null
            ? ChangeRequest.NewBreakStart
            : new DateTimeOffset(
				value.Value.Date.Year, 
				value.Value.Date.Month, 
				value.Value.Date.Day, 
				BreakStartTime?.Hours ?? 0, 
				BreakStartTime?.Minutes ?? 0, 
				BreakStartTime?.Seconds ?? 0, 
				Timecard.WorkplaceOffset
			).ToOffset(ChangeRequest.NewBreakStart?.Offset ?? Timecard.WorkplaceOffset);
    }
    
    /// <summary>
    /// Unlike the start date, a null end date clears the requested end instead of keeping it.
    /// </summary>
    private DateTime? BreakEndDate
    {
        get => ChangeRequest.NewBreakEnd?.ToOffset(Timecard.WorkplaceOffset).Date;
        set => ChangeRequest.NewBreakEnd = value is null
            ? null
            : new DateTimeOffset(
				value.Value.Date.Year, 
				value.Value.Date.Month, 
				value.Value.Date.Day, 
				BreakEndTime?.Hours ?? 0, 
				BreakEndTime?.Minutes ?? 0, 
				BreakEndTime?.Seconds ?? 0, 
				Timecard.WorkplaceOffset
			).ToOffset(ChangeRequest.NewBreakEnd?.Offset ?? Timecard.WorkplaceOffset);
    }
   
    /// <summary>
    /// Setting a time reuses the current start date, so 10:00 +00:00 shows as 12:00 in a +02:00
    /// workplace, and entering 13:30 stores 11:30 +00:00. A null time, or no start date yet, leaves
    /// the start as it was.
    /// </summary>
    private TimeSpan? BreakStartTime 
    {
        get => ChangeRequest.NewBreakStart?.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        set => ChangeRequest.NewBreakStart = value is null || BreakStartDate is null
            ? ChangeRequest.NewBreakStart
            : new DateTimeOffset(
				BreakStartDate.Value.Date.Year,
				BreakStartDate.Value.Date.Month,
				BreakStartDate.Value.Date.Day,
				value.Value.Hours,
				value.Value.Minutes,
				value.Value.Seconds,
				Timecard.WorkplaceOffset
			).ToOffset(ChangeRequest.NewBreakStart?.Offset ?? Timecard.WorkplaceOffset);
    }
    
    /// <summary>
    /// With no end date or a null time the end becomes null. Rebuilding keeps whole seconds and
    /// drops any fraction of a second.
    /// </summary>
    private TimeSpan? BreakEndTime 
    {
        get => ChangeRequest.NewBreakEnd?.ToOffset(Timecard.WorkplaceOffset).TimeOfDay;
        set => ChangeRequest.NewBreakEnd = value is null || BreakEndDate is null
            ? null
            : new DateTimeOffset(
				BreakEndDate.Value.Date.Year,
				BreakEndDate.Value.Date.Month,
				BreakEndDate.Value.Date.Day,
				value.Value.Hours,
				value.Value.Minutes,
				value.Value.Seconds,
				Timecard.WorkplaceOffset
			).ToOffset(ChangeRequest.NewBreakEnd?.Offset ?? Timecard.WorkplaceOffset);
    }
}
