/*
 * Renders a read-only view of one timecard break: a grid with its length, type, status, and start
 * and end times with notes, followed by a table of its change history. BuildRenderTree writes the
 * render tree by hand, hands the grid contents to BuildBreakInformation and the table to
 * BuildChangeHistoryHeader and BuildChangeHistoryRow, and small helpers emit the MudBlazor text,
 * divider, item and cell components. Each helper takes a starting sequence number and uses fixed
 * offsets from it, so callers space their numbers to leave room for those offsets. Break times are
 * shifted to the offset carried by Timecard before formatting.
 */
using System;
using System.Collections.Generic;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Components;

public partial class EmployeeTimecardBreakDetails : Microsoft.AspNetCore.Components.ComponentBase
{
	private const string DetailDateFormat = "dddd, MMM dd, yyyy h:mm:ss tt zzz";
	private const string HistoryDateFormat = "MMM dd, yyyy h:mm:ss tt zzz";
	private const string ModifiedDateFormat = "MMM dd, yyyy h:mm:ss tt";
	private const string NoNotesText = "Notes not available";
	private const string ColumnStyle = "min-width: 150px;";
	private const string WideColumnStyle = "min-width: 150px; max-width: 300px;";

	/// <summary>
	/// Non-breaking spaces keep each header title on a single line.
	/// </summary>
	private static readonly string[] ChangeHistoryColumns =
	{
		"Original\u00A0Status",
		"New\u00A0Status",
		"Original\u00A0Type",
		"New\u00A0Type",
		"Original\u00A0Break\u00A0Start",
		"New\u00A0Break\u00A0Start",
		"Original\u00A0Break\u00A0End",
		"New\u00A0Break\u00A0End",
		"Modified\u00A0By",
		"Modified\u00A0At",
		"Modified\u00A0Reason"
	};

	[Parameter, EditorRequired]
	public EmployeeTimecardDto Timecard { get; set; } = null!;

	/// <summary>
	/// Read during every render without a null check, and its TimecardBreakChanges list is handed
	/// straight to the table as its items.
	/// </summary>
	[Parameter, EditorRequired]
	public EmployeeTimecardBreakDto TimecardBreak { get; set; } = null!;

	/// <summary>
	/// Sequence numbers jump from 10 to 123 and from 138 to 204 because the ranges in between are
	/// used by the fragments built inside the grid and the table header.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		AddHeading(builder, 1, Typo.subtitle1, "Break Information");
		builder.AddMarkupContent(6, "\n    ");
		AddDivider(builder, 7);
		builder.AddMarkupContent(9, "\n    ");

		builder.OpenComponent<MudGrid>(10);
		builder.AddComponentParameter(11, "Class", "mb-12");
		builder.AddAttribute(12, "ChildContent", (RenderFragment)BuildBreakInformation);
		builder.CloseComponent();

		builder.AddMarkupContent(123, "\n\n\n    ");
		AddHeading(builder, 124, Typo.subtitle1, "Change History");
		builder.AddMarkupContent(129, "\n    ");
		AddDivider(builder, 130);
		builder.AddMarkupContent(132, "\n    ");

		builder.OpenComponent<MudTable<EmployeeTimecardBreakChangeDto>>(133);
		builder.AddComponentParameter(134, "Items", (IEnumerable<EmployeeTimecardBreakChangeDto>)TimecardBreak.TimecardBreakChanges);
		builder.AddComponentParameter(135, "Class", "mb-12");
		builder.AddComponentParameter(136, "Elevation", 0);
		builder.AddComponentParameter(137, "Hover", true);
		builder.AddAttribute(138, "HeaderContent", (RenderFragment)BuildChangeHistoryHeader);
		// The table calls BuildChangeHistoryRow once per change to get that row's cells.
		builder.AddAttribute(204, "RowTemplate", (RenderFragment<EmployeeTimecardBreakChangeDto>)BuildChangeHistoryRow);
		builder.CloseComponent();

		builder.CloseElement();
	}

	private void BuildBreakInformation(RenderTreeBuilder builder)
	{
		// In the 12-column grid, the first three items take 3 columns each from the small
		// breakpoint up, and the rest take 6; xs 12 stacks every item on extra-small screens.
		AddItem(builder, 13, 3, item =>
		{
			AddHeading(item, 17, Typo.body1, "Break Time");
			item.AddMarkupContent(22, "\n            ");
			// The hours extension returns HTML, so wrapping it in MarkupString renders it as
			// markup instead of escaped text.
			AddValue(item, 23, (MarkupString)TimecardBreak.Hours.ToHourMinuteTotalHtml());
		});
		builder.AddMarkupContent(27, "\n        ");

		AddItem(builder, 28, 3, item =>
		{
			AddHeading(item, 32, Typo.body1, "Break Type");
			item.AddMarkupContent(37, "\n            ");
			AddValue(item, 38, TimecardBreak.Type.Description());
		});
		builder.AddMarkupContent(42, "\n        ");

		AddItem(builder, 43, 3, item =>
		{
			AddHeading(item, 47, Typo.body1, "Break Status");
			item.AddMarkupContent(52, "\n            ");
			AddValue(item, 53, StatusText(TimecardBreak.AcceptedStatus));
		});
		builder.AddMarkupContent(57, "\n        ");

		AddItem(builder, 58, 6, item =>
		{
			AddHeading(item, 62, Typo.body1, "Break Start");
			item.AddMarkupContent(67, "\n            ");
			AddValue(item, 68, FormatAtWorkplace(TimecardBreak.BreakStart, DetailDateFormat));
		});
		builder.AddMarkupContent(72, "\n        ");

		AddItem(builder, 73, 6, item =>
		{
			AddHeading(item, 77, Typo.body1, "Break Start Note");
			AddNote(item, 82, TimecardBreak.BreakStartNote);
		});
		builder.AddMarkupContent(90, "\n        ");

		AddItem(builder, 91, 6, item =>
		{
			AddHeading(item, 95, Typo.body1, "Break End");
			item.AddMarkupContent(100, "\n            ");
			AddValue(item, 101, FormatAtWorkplace(TimecardBreak.BreakEnd, DetailDateFormat));
		});
		builder.AddMarkupContent(105, "\n        ");

		AddItem(builder, 106, 6, item =>
		{
			AddHeading(item, 110, Typo.body1, "Break End Note");
			AddNote(item, 115, TimecardBreak.BreakEndNote);
		});
	}

	private static void BuildChangeHistoryHeader(RenderTreeBuilder builder)
	{
		for (var index = 0; index < ChangeHistoryColumns.Length; index++)
		{
			// Each column takes six sequence numbers: the newline at sequence-1, then MudTh frames
			// from sequence to sequence+4. Column 0 uses 139 to 143, column 1 uses 144 to 149, and
			// the last column, at index 10, ends at 203, just below the RowTemplate at 204.
			var sequence = 139 + index * 6;
			if (index > 0)
			{
				builder.AddMarkupContent(sequence - 1, "\n            ");
			}

			var title = ChangeHistoryColumns[index];
			// Only the last column, Modified Reason, gets a maximum width so long reasons wrap.
			var style = index == ChangeHistoryColumns.Length - 1 ? WideColumnStyle : ColumnStyle;

			builder.OpenComponent<MudTh>(sequence);
			builder.AddComponentParameter(sequence + 1, "Class", "pa-2");
			builder.AddComponentParameter(sequence + 2, "Style", style);
			// title and sequence are declared inside the loop, so each lambda captures its own
			// column's values.
			builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 4, title)));
			builder.CloseComponent();
		}
	}

	/// <summary>
	/// Each cell uses four numbers and the newline one more, so cells start every five numbers from
	/// 205 to 255.
	/// </summary>
	private RenderFragment BuildChangeHistoryRow(EmployeeTimecardBreakChangeDto change) => builder =>
	{
		AddCell(builder, 205, StatusText(change.OriginalAcceptedStatus));
		builder.AddMarkupContent(209, "\n            ");
		AddCell(builder, 210, StatusText(change.NewAcceptedStatus));
		builder.AddMarkupContent(214, "\n            ");
		AddCell(builder, 215, change.OriginalType.Description());
		builder.AddMarkupContent(219, "\n            ");
		AddCell(builder, 220, change.NewType.Description());
		builder.AddMarkupContent(224, "\n            ");
		AddCell(builder, 225, FormatAtWorkplace(change.OriginalBreakStart, HistoryDateFormat));
		builder.AddMarkupContent(229, "\n            ");
		AddCell(builder, 230, FormatAtWorkplace(change.NewBreakStart, HistoryDateFormat));
		builder.AddMarkupContent(234, "\n            ");
		AddCell(builder, 235, FormatAtWorkplace(change.OriginalBreakEnd, HistoryDateFormat));
		builder.AddMarkupContent(239, "\n            ");
		AddCell(builder, 240, FormatAtWorkplace(change.NewBreakEnd, HistoryDateFormat));
		builder.AddMarkupContent(244, "\n            ");
		AddCell(builder, 245, change.ModifiedByName);
		builder.AddMarkupContent(249, "\n            ");
		// This requires every change to have ModifiedDateUtc set. Unlike the other date columns,
		// it converts to the local time zone of the running process, not the workplace offset, and
		// its format shows no offset.
		AddCell(builder, 250, change.ModifiedDateUtc!.Value.ToLocalTime().ToString(ModifiedDateFormat));
		builder.AddMarkupContent(254, "\n            ");
		AddCell(builder, 255, change.ModifiedReason);
	};

	/// <summary>
	/// A null value passes through as null, and the cell or text then renders empty. For example,
	/// 14:00 +00:00 with a workplace offset of -05:00 becomes 9:00 AM -05:00, the same instant.
	/// </summary>
	private string? FormatAtWorkplace(DateTimeOffset? value, string format) =>
		value?.ToOffset(Timecard.WorkplaceOffset).ToString(format);

	private static string StatusText(bool accepted) => accepted ? "Accepted" : "Denied";

	/// <summary>
	/// Uses sequence through sequence+4, so the next call must start at least five higher.
	/// </summary>
	private static void AddHeading(RenderTreeBuilder builder, int sequence, Typo typo, string text)
	{
		builder.OpenComponent<MudText>(sequence);
		builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
		builder.AddComponentParameter(sequence + 2, "Typo", typo);
		builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 4, text)));
		builder.CloseComponent();
	}

	private static void AddDivider(RenderTreeBuilder builder, int sequence)
	{
		builder.OpenComponent<MudDivider>(sequence);
		builder.AddComponentParameter(sequence + 1, "Class", "mt-1 mb-2");
		builder.CloseComponent();
	}

	/// <summary>
	/// The item uses sequence through sequence+3, and childContent carries its own sequence numbers
	/// chosen by the caller.
	/// </summary>
	private static void AddItem(RenderTreeBuilder builder, int sequence, int small, RenderFragment childContent)
	{
		builder.OpenComponent<MudItem>(sequence);
		builder.AddComponentParameter(sequence + 1, "sm", small);
		builder.AddComponentParameter(sequence + 2, "xs", 12);
		builder.AddAttribute(sequence + 3, "ChildContent", childContent);
		builder.CloseComponent();
	}

	/// <summary>
	/// The text goes at sequence+3 inside the child fragment, so each AddValue overload spans
	/// sequence through sequence+3.
	/// </summary>
	private static void AddValue(RenderTreeBuilder builder, int sequence, string? text) =>
		AddValue(builder, sequence, (RenderFragment)(content => content.AddContent(sequence + 3, text)));

	private static void AddValue(RenderTreeBuilder builder, int sequence, MarkupString markup) =>
		AddValue(builder, sequence, (RenderFragment)(content => content.AddContent(sequence + 3, markup)));

	private static void AddValue(RenderTreeBuilder builder, int sequence, RenderFragment childContent)
	{
		builder.OpenComponent<MudText>(sequence);
		builder.AddComponentParameter(sequence + 1, "Typo", Typo.body1);
		builder.AddAttribute(sequence + 2, "ChildContent", childContent);
		builder.CloseComponent();
	}

	/// <summary>
	/// The placeholder branch starts four numbers later, so a real note and the placeholder never
	/// share sequence numbers, and switching between them replaces the text instead of updating it.
	/// For Break Start Note, a note uses 82 and the placeholder 86 to 89, just below the next
	/// markup at 90. Whitespace-only notes count as absent.
	/// </summary>
	private static void AddNote(RenderTreeBuilder builder, int sequence, string? note)
	{
		if (!string.IsNullOrWhiteSpace(note))
		{
			AddValue(builder, sequence, note);
		}
		else
		{
			AddValue(builder, sequence + 4, NoNotesText);
		}
	}

	/// <summary>
	/// A null text leaves the cell empty.
	/// </summary>
	private static void AddCell(RenderTreeBuilder builder, int sequence, string? text)
	{
		builder.OpenComponent<MudTd>(sequence);
		builder.AddComponentParameter(sequence + 1, "Class", "pa-2 pr-0");
		builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 3, text)));
		builder.CloseComponent();
	}
}
