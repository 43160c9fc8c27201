/*
 * Renders a MudBlazor form by hand for a TimekeepingSettingsDto: a timezone autocomplete, four
 * overtime-threshold number fields and four option checkboxes, each group under a header. Each
 * input writes its new value back into the DTO through a ValueChanged callback. The form checks
 * fields with the DTO's Validator. AddSectionHeader, AddHoursField and AddOptionCheckBox each take
 * a base sequence number and use a few numbers above it, and callers space those bases so numbers
 * never collide in one builder. After the form, a submit button gets the DTO's ValidationResult
 * and the OnSubmitAsync callback.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Utilities.Search;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using NodaTime;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Forms;

/// <summary>
/// Form for editing timekeeping settings.
/// </summary>
public class TimekeepingSettingsForm : ComponentBase
{
	/// <summary>
	/// The timekeeping settings being edited.
	/// </summary>
	[Parameter, EditorRequired]
	public TimekeepingSettingsDto TimekeepingSettings { get; set; }
	
	/// <summary>
	/// Callback for when the form is submitted.
	/// </summary>
	[Parameter, EditorRequired]
	public Func<Task> OnSubmitAsync { get; set; }
	
	/// <summary>
	/// The text to display on the submit button.
	/// </summary>
	[Parameter, EditorRequired]
	public string ButtonText { get; set; }
	
	/// <summary>
	/// Reads the zone object from the DTO but writes only its Id into DefaultTimeZoneId; a null
	/// selection clears the id through the null-conditional.
	/// </summary>
	private DateTimeZone Timezone
	{
		get => TimekeepingSettings.DateTimeZone;
		set => TimekeepingSettings.DefaultTimeZoneId = value?.Id;
	}
	
	/// <summary>
	/// Contains no await, so the search runs synchronously and its result comes back as an already
	/// completed task, the shape the autocomplete's SearchFunc needs.
	/// </summary>
	private async Task<IEnumerable<DateTimeZone>> SearchTimezones(string value)
	{
		return TimezoneSearch.SearchTimezone(value, true);
	}
	
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudForm>(0);
		builder.AddComponentParameter(1, "Model", TimekeepingSettings);
		// The cast turns the validator method into the delegate MudForm takes for Validation,
		// which is called with the model and a property name and returns that field's error
		// messages.
		builder.AddComponentParameter(2, "Validation", (Func<object, string, Task<IEnumerable<string>>>)TimekeepingSettings.Validator.ValidateValue);
		builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(form =>
		{
			// AddSectionHeader uses sequence numbers 4 through 11 (base plus 0 to 7), so the next
			// component starts at 13.
			AddSectionHeader(form, 4, "Timekeeping Information");
			
			form.OpenComponent<MudGrid>(13);
			form.AddComponentParameter(14, "Class", "mb-12");
			form.AddComponentParameter(15, "ChildContent", (RenderFragment)(grid =>
			{
				grid.OpenComponent<MudItem>(16);
				grid.AddComponentParameter(17, "xs", 12);
				grid.AddComponentParameter(18, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudAutocomplete<DateTimeZone>>(19);
					item.AddComponentParameter(20, "Label", "Default Timezone");
					item.AddComponentParameter(21, "Class", "mr-auto");
					item.AddComponentParameter(22, "SelectValueOnTab", true);
					item.AddComponentParameter(23, "TransformOrigin", Origin.BottomCenter);
					item.AddComponentParameter(24, "MaxItems", (int?)50);
					item.AddComponentParameter(25, "Immediate", true);
					// The cancellation token is dropped, so a search already in progress always
					// runs to completion.
					item.AddComponentParameter(26, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<DateTimeZone>>>((value, token) => SearchTimezones(value)));
					// Items are shown through the Name() extension, which also sets the text the
					// user sees once a zone is picked.
					item.AddComponentParameter(27, "ToStringFunc", new Func<DateTimeZone, string>(e => e.Name()));
					item.AddComponentParameter(28, "AnchorOrigin", Origin.BottomCenter);
					item.AddComponentParameter(29, "Variant", Variant.Outlined);
					item.AddComponentParameter(30, "Margin", Margin.Dense);
					item.AddComponentParameter(31, "Value", Timezone);
					// Goes through the Timezone setter, so only the zone id is stored on the DTO.
					item.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<DateTimeZone>(this, value => Timezone = value));
					item.CloseComponent();
				}));
				grid.CloseComponent();
			}));
			form.CloseComponent();
			
			AddSectionHeader(form, 34, "Overtime Hours Start");
			
			form.OpenComponent<MudGrid>(43);
			form.AddComponentParameter(44, "Class", "mb-12");
			form.AddComponentParameter(45, "ChildContent", (RenderFragment)(grid =>
			{
				// Each call uses its base through base plus 3, and the bases step by 15 (46, 61,
				// 76, 91). The daily fields cap at 24 and the weekly ones at 168, which is 7 × 24.
				// The expression feeds the field's For binding, and the plain value is what the
				// field shows.
				AddHoursField(grid, 46, "Daily Overtime Hours Start",
					() => TimekeepingSettings.DailyOvertimeHoursStart, 24,
					TimekeepingSettings.DailyOvertimeHoursStart,
					value => TimekeepingSettings.DailyOvertimeHoursStart = value);
				AddHoursField(grid, 61, "Weekly Overtime Hours Start",
					() => TimekeepingSettings.WeeklyOvertimeHoursStart, 168,
					TimekeepingSettings.WeeklyOvertimeHoursStart,
					value => TimekeepingSettings.WeeklyOvertimeHoursStart = value);
				AddHoursField(grid, 76, "Daily Double OT Hours Start",
					() => TimekeepingSettings.DailyDoubleOvertimeHoursStart, 24,
					TimekeepingSettings.DailyDoubleOvertimeHoursStart,
					value => TimekeepingSettings.DailyDoubleOvertimeHoursStart = value);
				AddHoursField(grid, 91, "Weekly Double OT Hours Start",
					() => TimekeepingSettings.WeeklyDoubleOvertimeHoursStart, 168,
					TimekeepingSettings.WeeklyDoubleOvertimeHoursStart,
					value => TimekeepingSettings.WeeklyDoubleOvertimeHoursStart = value);
			}));
			form.CloseComponent();
			
			AddSectionHeader(form, 106, "Timekeeping Options");
			
			form.OpenComponent<MudGrid>(115);
			form.AddComponentParameter(116, "Class", "mb-12");
			form.AddComponentParameter(117, "ChildContent", (RenderFragment)(grid =>
			{
				// Same pattern as the hour fields, with bases stepping by 11 from 118 to 151 and
				// each call using base through base plus 2.
				AddOptionCheckBox(grid, 118, "Enable Paystubs Portal Clock-in",
					() => TimekeepingSettings.EnablePaystubsPortalClockIn,
					TimekeepingSettings.EnablePaystubsPortalClockIn,
					value => TimekeepingSettings.EnablePaystubsPortalClockIn = value);
				AddOptionCheckBox(grid, 129, "Enable Paid Meal Breaks",
					() => TimekeepingSettings.EnablePaidMealBreaks,
					TimekeepingSettings.EnablePaidMealBreaks,
					value => TimekeepingSettings.EnablePaidMealBreaks = value);
				AddOptionCheckBox(grid, 140, "Enable Paid Rest Breaks",
					() => TimekeepingSettings.EnablePaidRestBreaks,
					TimekeepingSettings.EnablePaidRestBreaks,
					value => TimekeepingSettings.EnablePaidRestBreaks = value);
				AddOptionCheckBox(grid, 151, "Force Employee Code",
					() => TimekeepingSettings.ForceEmployeeCode,
					TimekeepingSettings.ForceEmployeeCode,
					value => TimekeepingSettings.ForceEmployeeCode = value);
			}));
			form.CloseComponent();
		}));
		builder.CloseComponent();
		
		// Lies outside MudForm, so the button's state comes only from the ValidationResult passed
		// to it.
		builder.OpenElement(162, "div");
		builder.AddAttribute(163, "class", "mt-auto");
		builder.OpenComponent<SubmitFormButton>(164);
		builder.AddComponentParameter(165, "ValidationResult", TimekeepingSettings.ValidationResult);
		builder.AddComponentParameter(166, "OnSubmitAsync", OnSubmitAsync);
		builder.AddComponentParameter(167, "ButtonText", ButtonText);
		builder.CloseComponent();
		builder.CloseElement();
	}
	
	/// <summary>
	/// Adds a bold subtitle with a divider under it. It uses base, base+1, +2, +3, +6 and +7, so
	/// callers must leave at least eight numbers free after the base.
	/// </summary>
	private static void AddSectionHeader(RenderTreeBuilder builder, int sequence, string title)
	{
		builder.OpenComponent<MudText>(sequence);
		builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
		builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle1);
		// A RenderFragment gets its own builder, so its numbering can start again at 0.
		builder.AddComponentParameter(sequence + 3, "ChildContent", (RenderFragment)(text => text.AddContent(0, title)));
		builder.CloseComponent();
		
		builder.OpenComponent<MudDivider>(sequence + 6);
		builder.AddComponentParameter(sequence + 7, "Class", "mt-1 mb-4");
		builder.CloseComponent();
	}
	
	/// <summary>
	/// Adds a half-width (sm 6) or full-width (xs 12) grid cell holding a nullable double input
	/// limited to 0 through max. An empty field gives null to setValue.
	/// </summary>
	private void AddHoursField(RenderTreeBuilder builder, int sequence, string label,
		Expression<Func<double?>> field, double max, double? value, Action<double?> setValue)
	{
		builder.OpenComponent<MudItem>(sequence);
		builder.AddComponentParameter(sequence + 1, "sm", 6);
		builder.AddComponentParameter(sequence + 2, "xs", 12);
		builder.AddComponentParameter(sequence + 3, "ChildContent", (RenderFragment)(item =>
		{
			// This builder belongs to the item's ChildContent fragment, so fixed sequence numbers
			// from 0 cannot clash with the caller's sequence base.
			item.OpenComponent<MudNumericField<double?>>(0);
			item.AddComponentParameter(1, "Label", label);
			item.AddComponentParameter(2, "For", field);
			item.AddComponentParameter(3, "Variant", Variant.Outlined);
			item.AddComponentParameter(4, "Margin", Margin.Dense);
			item.AddComponentParameter(5, "HideSpinButtons", true);
			item.AddComponentParameter(6, "Min", (double?)0);
			item.AddComponentParameter(7, "Max", (double?)max);
			item.AddComponentParameter(8, "Value", value);
			// The callback is created with this as receiver, so after the setter runs the
			// component re-renders and shows the new value.
			item.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<double?>(this, setValue));
			item.CloseComponent();
		}));
		builder.CloseComponent();
	}
	
	/// <summary>
	/// Adds a full-width cell with a bool checkbox bound like AddHoursField, using fixed inner
	/// sequence numbers inside its own fragment.
	/// </summary>
	private void AddOptionCheckBox(RenderTreeBuilder builder, int sequence, string label,
		Expression<Func<bool>> field, bool value, Action<bool> setValue)
	{
		builder.OpenComponent<MudItem>(sequence);
		builder.AddComponentParameter(sequence + 1, "xs", 12);
		builder.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(item =>
		{
			item.OpenComponent<MudCheckBox<bool>>(0);
			item.AddComponentParameter(1, "Label", label);
			item.AddComponentParameter(2, "For", field);
			item.AddComponentParameter(3, "Color", Color.Info);
			item.AddComponentParameter(4, "Size", Size.Medium);
			item.AddComponentParameter(5, "Value", value);
			item.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
			item.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
