/*
 * Renders a read-only detail view of one employee timecard as MudBlazor markup, built entirely in
 * C# render-tree code rather than Razor markup. BuildRenderTree stacks six sections: employee,
 * workplace, shift, breaks, and change history. Each section is assembled from small
 * RenderFragment factories such as SectionHeader, Grid, Item, Value, HeaderCell and Cell. Times
 * are shown in the timecard's workplace offset, and workplace ids in the change history are
 * resolved to names through the Fluxor workplace state. The edit, add and view buttons open
 * MudBlazor dialogs and pass them the same Timecard instance.
 */
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Timekeeping.Dialogs;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Timekeeping.Components;

/// <summary>
/// Derives from FluxorComponent, so the injected IState below is subscribed and a change to
/// WorkplaceState re-renders this view; the change history then picks up newly loaded workplace
/// names.
/// </summary>
public class EmployeeTimecardDetails : FluxorComponent
{
    /// <summary>
    /// The three icon constants are raw SVG inner markup, passed unchanged as the MudIconButton
    /// Icon parameter.
    /// </summary>
    private const string EditIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.06 9.02l.92.92L5.92 19H5v-.92l9.06-9.06M17.66 3c-.25 0-.51.1-.7.29l-1.83 1.83 3.75 3.75 1.83-1.83c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.2-.2-.45-.29-.71-.29zm-3.6 3.19L3 17.25V21h3.75L17.81 9.94l-3.75-3.75z\"/>";
    private const string AddIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string SearchIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    private const string DateTimeFormat = "MMM dd, yyyy h:mm:ss tt";
    /// <summary>
    /// The zzz specifier appends the offset the value is displayed in, which FormatWorkplaceTime
    /// sets to the workplace offset.
    /// </summary>
    private const string DateTimeWithOffsetFormat = "MMM dd, yyyy h:mm:ss tt zzz";
    private const string NotesNotAvailable = "Notes not available";
    /// <summary>
    /// Shared minimum width for the change-history header cells, so the wide table scrolls instead
    /// of squeezing its columns.
    /// </summary>
    private const string ChangeHeaderStyle = "min-width: 150px;";

    [Inject] public IDialogService DialogService { get; set; }

    [Inject] public IState<WorkplaceState> WorkplaceState { get; set; }

    /// <summary>
    /// Read on every render with no null check on Timecard itself, so the parent must always supply
    /// it.
    /// </summary>
    [Parameter, EditorRequired] public EmployeeTimecardDto Timecard { get; set; }

    /// <summary>
    /// The null-forgiving operator only silences the compiler; WorkplaceName still reads this
    /// property through ?. and tolerates a null list.
    /// </summary>
    public List<WorkplaceDto> Workplaces => WorkplaceState.Value.Workplaces!;

    /// <summary>
    /// Sequence numbers 0 to 15 are fixed per call site so Blazor's diff can match frames between
    /// renders; keep them constant and increasing if sections are added.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");

        // A missing Employee shows the chip as Inactive, because the null-conditional yields null
        // and ?? false supplies the fallback.
        builder.AddContent(1, SectionHeader("Employee Information", StatusChip(Timecard.Employee?.Active ?? false)));
        builder.AddContent(2, Divider);
        builder.AddContent(3, Grid(
            Item(6, "Name", Value(Timecard.Employee?.FullName)),
            Item(6, "Email", Value(Timecard.Employee?.Email)),
            Item(null, "Residence",
                Value(Timecard.Employee?.Residence.AddressLine1),
                Value(Timecard.Employee?.Residence.AddressLine2))));

        builder.AddContent(4, SectionHeader("Workplace Information", StatusChip(Timecard.Workplace?.Active ?? false)));
        builder.AddContent(5, Divider);
        builder.AddContent(6, Grid(
            Item(6, "Name", Value(Timecard.Workplace?.Name)),
            Item(6, "Address",
                Value(Timecard.Workplace?.Address.AddressLine1),
                Value(Timecard.Workplace?.Address.AddressLine2))));

        // Unlike the info sections, this header ends in an action button instead of a status chip,
        // since SectionHeader accepts any trailing fragment.
        builder.AddContent(7, SectionHeader("Shift Information", IconButton(EditIcon, Color.Info, EditShift)));
        builder.AddContent(8, Divider);
        builder.AddContent(9, Grid(
            Item(3, "Total Hours", Value((MarkupString)Timecard.ShiftHours.ToHourMinuteTotalHtml())),
            Item(3, "Paid Hours", Value((MarkupString)Timecard.PaidHours.ToHourMinuteTotalHtml())),
            Item(3, "Paid Breaks", Value((MarkupString)Timecard.PaidBreaks.ToHourMinuteTotalHtml())),
            Item(3, "Unpaid Breaks", Value((MarkupString)Timecard.UnpaidBreaks.ToHourMinuteTotalHtml())),
            Item(6, "Clock-In", Value(FormatWorkplaceTime(Timecard.ClockIn, DateTimeWithOffsetFormat))),
            Item(6, "Clock-Out", Value(FormatWorkplaceTime(Timecard.ClockOut, DateTimeWithOffsetFormat))),
            Item(6, "Clock-In Note", Value(string.IsNullOrWhiteSpace(Timecard.ClockInNote) ? NotesNotAvailable : Timecard.ClockInNote)),
            Item(6, "Clock-Out Note", Value(string.IsNullOrWhiteSpace(Timecard.ClockOutNote) ? NotesNotAvailable : Timecard.ClockOutNote))));

        builder.AddContent(10, SectionHeader("Breaks Information", IconButton(AddIcon, Color.Info, AddBreak)));
        builder.AddContent(11, Divider);
        builder.AddContent(12, BreaksTable());

        builder.AddContent(13, SectionTitle("Change History"));
        builder.AddContent(14, Divider);
        builder.AddContent(15, ChangesTable());

        builder.CloseElement();
    }

    private RenderFragment BreaksTable() => builder =>
    {
        builder.OpenComponent<MudTable<EmployeeTimecardBreakDto>>(0);
        // A null break list becomes an empty list, so the table renders with no rows instead of
        // failing. The cast matches the Items parameter type.
        builder.AddComponentParameter(1, "Items", (IEnumerable<EmployeeTimecardBreakDto>)(Timecard.TimecardBreaks ?? new List<EmployeeTimecardBreakDto>()));
        builder.AddComponentParameter(2, "Class", "mb-12");
        builder.AddComponentParameter(3, "Elevation", 0);
        builder.AddComponentParameter(4, "Hover", true);
        builder.AddAttribute(5, "HeaderContent", (RenderFragment)(header =>
        {
            header.AddContent(0, HeaderCell("Type"));
            header.AddContent(1, HeaderCell("Break Start"));
            header.AddContent(2, HeaderCell("Break End"));
            header.AddContent(3, HeaderCell("Hours"));
            // A null title produces an empty header cell above the per-row action buttons.
            header.AddContent(4, HeaderCell(null));
        }));
        // Each row's lambda captures its own timecardBreak, so the edit and view buttons in a row
        // open dialogs for that row's break.
        builder.AddAttribute(6, "RowTemplate", (RenderFragment<EmployeeTimecardBreakDto>)(timecardBreak => row =>
        {
            row.AddContent(0, Cell(timecardBreak.Type.Description()));
            row.AddContent(1, Cell(FormatWorkplaceTime(timecardBreak.BreakStart, DateTimeFormat)));
            row.AddContent(2, Cell(FormatWorkplaceTime(timecardBreak.BreakEnd, DateTimeFormat)));
            row.AddContent(3, Cell((MarkupString)timecardBreak.Hours.ToHourMinuteTotalHtml()));
            row.AddContent(4, TableCell("d-flex justify-end gap-0 pa-2 pr-0", actions =>
            {
                actions.AddContent(0, IconButton(EditIcon, Color.Info, () => EditBreak(timecardBreak)));
                actions.AddContent(1, IconButton(SearchIcon, Color.Success, () => ViewBreak(timecardBreak)));
            }));
        }));
        builder.CloseComponent();
    };

    private RenderFragment ChangesTable() => builder =>
    {
        builder.OpenComponent<MudTable<EmployeeTimecardChangeDto>>(0);
        // Same null-to-empty handling as the breaks table.
        builder.AddComponentParameter(1, "Items", (IEnumerable<EmployeeTimecardChangeDto>)(Timecard.TimecardChanges ?? new List<EmployeeTimecardChangeDto>()));
        builder.AddComponentParameter(2, "Class", "mb-12");
        builder.AddComponentParameter(3, "Elevation", 0);
        builder.AddComponentParameter(4, "Hover", true);
        builder.AddAttribute(5, "HeaderContent", (RenderFragment)(header =>
        {
            header.AddContent(0, HeaderCell("Original\u00A0Status", ChangeHeaderStyle));
            header.AddContent(1, HeaderCell("New\u00A0Status", ChangeHeaderStyle));
            header.AddContent(2, HeaderCell("Original\u00A0Workplace", ChangeHeaderStyle));
            header.AddContent(3, HeaderCell("New\u00A0Workplace", ChangeHeaderStyle));
            header.AddContent(4, HeaderCell("Original\u00A0Clock\u00A0in", ChangeHeaderStyle));
            header.AddContent(5, HeaderCell("New\u00A0Clock\u00A0in", ChangeHeaderStyle));
            header.AddContent(6, HeaderCell("Original\u00A0Clock\u00A0out", ChangeHeaderStyle));
            header.AddContent(7, HeaderCell("New\u00A0Clock\u00A0out", ChangeHeaderStyle));
            header.AddContent(8, HeaderCell("Modified\u00A0By", ChangeHeaderStyle));
            header.AddContent(9, HeaderCell("Modified\u00A0At", ChangeHeaderStyle));
            header.AddContent(10, HeaderCell("Modified\u00A0Reason", "min-width: 150px; max-width: 300px;"));
        }));
        builder.AddAttribute(6, "RowTemplate", (RenderFragment<EmployeeTimecardChangeDto>)(change => row =>
        {
            row.AddContent(0, Cell(change.OriginalStatus.Description()));
            row.AddContent(1, Cell(change.NewStatus.Description()));
            // Workplace ids are shown as names when the loaded workplace list contains a match,
            // otherwise as the id text.
            row.AddContent(2, Cell(WorkplaceName(change.OriginalWorkplacePId)));
            row.AddContent(3, Cell(WorkplaceName(change.NewWorkplacePId)));
            row.AddContent(4, Cell(FormatWorkplaceTime(change.OriginalClockIn, DateTimeWithOffsetFormat)));
            row.AddContent(5, Cell(FormatWorkplaceTime(change.NewClockIn, DateTimeWithOffsetFormat)));
            row.AddContent(6, Cell(FormatWorkplaceTime(change.OriginalClockOut, DateTimeWithOffsetFormat)));
            row.AddContent(7, Cell(FormatWorkplaceTime(change.NewClockOut, DateTimeWithOffsetFormat)));
            row.AddContent(8, Cell(change.ModifiedByName));
            // The modification time is converted to the viewer's local time, not the workplace
            // offset used by the other time columns.
            row.AddContent(9, Cell(change.ModifiedDateUtc.Value.ToLocalTime().ToString(DateTimeFormat)));
            row.AddContent(10, Cell(change.ModifiedReason));
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// Returns null for a missing time, and the cell then renders empty. Otherwise it shifts the
    /// instant into the workplace offset without changing it. For example, 14:00 +00:00 with a
    /// workplace offset of -05:00 prints as 09:00 AM -05:00.
    /// </summary>
    private string? FormatWorkplaceTime(DateTimeOffset? time, string format) =>
        time?.ToOffset(Timecard.WorkplaceOffset).ToString(format);

    /// <summary>
    /// Picks the first workplace whose PublicId matches. If the state list is null or has no match,
    /// it falls back to the Guid's own ToString text.
    /// </summary>
    private string WorkplaceName(Guid? workplacePublicId) =>
        Workplaces?.FirstOrDefault(x => x.PublicId == workplacePublicId)?.Name ?? workplacePublicId.ToString();

    /// <summary>
    /// Static and parameterless, so a single fragment instance is reused for every divider in the
    /// view.
    /// </summary>
    private static readonly RenderFragment Divider = builder =>
    {
        builder.OpenComponent<MudDivider>(0);
        builder.AddComponentParameter(1, "Class", "mt-1 mb-2");
        builder.CloseComponent();
    };

    private static RenderFragment SectionTitle(string title) => builder =>
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "fw-bold");
        builder.AddComponentParameter(2, "Typo", Typo.subtitle1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
        builder.CloseComponent();
    };

    /// <summary>
    /// The MudSpacer between the title and the trailing fragment pushes the chip or button to the
    /// far right of the flex row.
    /// </summary>
    private static RenderFragment SectionHeader(string title, RenderFragment trailing) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex align-end gap-3");
        builder.AddContent(2, SectionTitle(title));
        builder.OpenComponent<MudSpacer>(3);
        builder.CloseComponent();
        builder.AddContent(4, trailing);
        builder.CloseElement();
    };

    private static RenderFragment StatusChip(bool active) => builder =>
    {
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Label", true);
        builder.AddComponentParameter(2, "Size", Size.Small);
        builder.AddComponentParameter(3, "Color", active ? Color.Success : Color.Default);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, active ? "Active" : "Inactive")));
        builder.CloseComponent();
    };

    /// <summary>
    /// Not static because the callback is created with this as receiver, which makes the component
    /// re-render after the click handler runs.
    /// </summary>
    private RenderFragment IconButton(string icon, Color color, Action onClick) => builder =>
    {
        builder.OpenComponent<MudIconButton>(0);
        builder.AddComponentParameter(1, "Icon", icon);
        builder.AddComponentParameter(2, "Color", color);
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.CloseComponent();
    };

    /// <summary>
    /// Every item is added with the same sequence number inside the loop. Blazor accepts this for
    /// loop output, and the items are diffed by position.
    /// </summary>
    private static RenderFragment Grid(params RenderFragment[] items) => builder =>
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddComponentParameter(1, "Class", "mb-12");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
        {
            foreach (var item in items)
            {
                content.AddContent(0, item);
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// sm is the column span out of twelve from the small breakpoint up. Every item is full width
    /// (xs 12) on extra-small screens. A null sm skips the parameter, so the item stays full width
    /// at all sizes.
    /// </summary>
    private static RenderFragment Item(int? sm, string label, params RenderFragment[] values) => builder =>
    {
        builder.OpenComponent<MudItem>(0);
        if (sm.HasValue)
        {
            builder.AddComponentParameter(1, "sm", sm.Value);
        }
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudText>(0);
            content.AddComponentParameter(1, "Class", "fw-bold");
            content.AddComponentParameter(2, "Typo", Typo.body1);
            content.AddAttribute(3, "ChildContent", (RenderFragment)(labelContent => labelContent.AddContent(0, label)));
            content.CloseComponent();
            // Several values stack under one label in the order given, as the two address lines
            // do.
            foreach (var value in values)
            {
                content.AddContent(4, value);
            }
        }));
        builder.CloseComponent();
    };

    /// <summary>
    /// The string and MarkupString overloads differ only in how Blazor treats the content: plain
    /// text is escaped, while markup is inserted as HTML.
    /// </summary>
    private static RenderFragment Value(string? text) => ValueText(content => content.AddContent(0, text));

    private static RenderFragment Value(MarkupString markup) => ValueText(content => content.AddContent(0, markup));

    private static RenderFragment ValueText(RenderFragment childContent) => builder =>
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.body1);
        builder.AddAttribute(2, "ChildContent", childContent);
        builder.CloseComponent();
    };

    /// <summary>
    /// style and title are optional independently. A null style leaves the cell's default sizing,
    /// and a null title leaves the header cell empty.
    /// </summary>
    private static RenderFragment HeaderCell(string? title, string? style = null) => builder =>
    {
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "Class", "pa-2");
        if (style != null)
        {
            builder.AddComponentParameter(2, "Style", style);
        }
        if (title != null)
        {
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
        }
        builder.CloseComponent();
    };

    /// <summary>
    /// Both Cell overloads share the same padding class, so the body cells line up with the pa-2
    /// header cells.
    /// </summary>
    private static RenderFragment Cell(string? text) => TableCell("pa-2 pr-0", content => content.AddContent(0, text));

    private static RenderFragment Cell(MarkupString markup) => TableCell("pa-2 pr-0", content => content.AddContent(0, markup));

    private static RenderFragment TableCell(string cssClass, RenderFragment childContent) => builder =>
    {
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "Class", cssClass);
        builder.AddAttribute(2, "ChildContent", childContent);
        builder.CloseComponent();
    };
    
    /// <summary>
    /// The dialogs are not awaited and their results are not read here, so any update to the
    /// timecard after a dialog closes must come through other state.
    /// </summary>
    private void ViewBreak(EmployeeTimecardBreakDto timecardBreak) 
    {
        var parameters = new DialogParameters<ViewEmployeeTimecardBreakDialog>();
        parameters.Add(x => x.Timecard, Timecard);
        parameters.Add(x => x.TimecardBreak, timecardBreak);

        DialogService.Show<ViewEmployeeTimecardBreakDialog>("", parameters);
    }
    
    /// <summary>
    /// Only the timecard is passed, because the dialog creates a new break rather than receiving an
    /// existing one.
    /// </summary>
    private void AddBreak() 
    {
        var parameters = new DialogParameters<AddEmployeeTimecardBreakDialog>();
        parameters.Add(x => x.Timecard, Timecard);
        
        DialogService.Show<AddEmployeeTimecardBreakDialog>("", parameters);
    }
    
    /// <summary>
    /// Shift edits go through the timecard-change dialog, and those changes are what later appear
    /// in the change history table.
    /// </summary>
    private void EditShift() 
    {
        var parameters = new DialogParameters<AddEmployeeTimecardChangeDialog>();
        parameters.Add(x => x.Timecard, Timecard);
        
        DialogService.Show<AddEmployeeTimecardChangeDialog>("", parameters);
    }

    /// <summary>
    /// Passes both the parent timecard and the chosen break, matching the view dialog's parameters
    /// but opening the break-change dialog instead.
    /// </summary>
    private void EditBreak(EmployeeTimecardBreakDto timecardBreak)
    {
        var parameters = new DialogParameters<AddEmployeeTimecardBreakChangeDialog>();
        parameters.Add(x => x.Timecard, Timecard);
        parameters.Add(x => x.TimecardBreak, timecardBreak);
        
        DialogService.Show<AddEmployeeTimecardBreakChangeDialog>("", parameters);
    }

}
