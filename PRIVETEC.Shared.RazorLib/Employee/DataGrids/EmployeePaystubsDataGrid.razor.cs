/*
 * Shows an employee's paystubs in a MudBlazor data grid that is built by hand in BuildRenderTree,
 * with one formatted column per field and a final column of download and view buttons. On
 * initialization it fetches paystubs through EmployeeQueries only when Employee.Paystubs is still
 * null, and the grid shows its loading state meanwhile. Rows are read only from Employee.Paystubs,
 * with an empty list used in place of null. The view button opens a ViewEmployeePaystubDrawer that
 * is captured by reference during rendering. The download button requests the paystub PDF while a
 * loading overlay is shown.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.RazorLib.Employee.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeePaystubsDataGrid : ComponentBase
{
    /// <summary>
    /// Used for every date cell: a three-letter month abbreviation, a two-digit day and a
    /// four-digit year, formatted with the current culture.
    /// </summary>
    private const string DateFormat = "MMM dd, yyyy";

    /// <summary>
    /// SVG inner markup passed as a MudFab StartIcon; ViewIcon below is used the same way.
    /// </summary>
    private const string DownloadIcon =
        "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>";

    private const string ViewIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    [Inject] public EmployeeQueries EmployeeQueries { get; set; } = null!;
    [Parameter, EditorRequired] public EmployeeDto Employee { get; set; } = null!;

    private bool LoadingData { get; set; }
    private bool LoadOverlay { get; set; }
    /// <summary>
    /// Falling back to an empty list lets the grid render with no rows before paystubs are loaded,
    /// instead of failing on null.
    /// </summary>
    private List<CheckEmployeePaystub> Paystubs => Employee.Paystubs ?? [];

    /// <summary>
    /// Assigned by the reference capture in BuildRenderTree, so it is only set once this component
    /// has rendered.
    /// </summary>
    private ViewEmployeePaystubDrawer? _viewEmployeePaystubDrawer;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<CheckEmployeePaystub>>(0);
        builder.AddComponentParameter(1, "Items", (IEnumerable<CheckEmployeePaystub>)Paystubs);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // Sequence numbers are fixed literals for each output position so Blazor's diff can match
        // frames between renders; the column builders use the range 8 to 82 inside this fragment.
        builder.AddAttribute(7, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(83, "PagerContent", (RenderFragment)(pager =>
        {
            pager.OpenComponent<MudDataGridPager<CheckEmployeePaystub>>(84);
            pager.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<ViewEmployeePaystubDrawer>(86);
        builder.AddComponentReferenceCapture(87, value => _viewEmployeePaystubDrawer = (ViewEmployeePaystubDrawer)value);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(89);
        builder.AddComponentParameter(90, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder columns)
    {
        AddTextColumn(columns, 8, "Payday", item => item.Payday.ToString(DateFormat));

        columns.OpenComponent<TemplateColumn<CheckEmployeePaystub>>(16);
        columns.AddComponentParameter(17, "Title", "Period");
        AddColumnOptions(columns, 18);
        // Each row shows the start and end of the pay period joined by an arrow.
        columns.AddAttribute(21, "CellTemplate", (RenderFragment<CellContext<CheckEmployeePaystub>>)(context => cell =>
        {
            cell.AddContent(22, context.Item.PeriodStart.ToString(DateFormat));
            // Added as markup rather than content so the HTML character reference renders as a
            // character instead of escaped text.
            cell.AddMarkupContent(23, " &#8594; ");
            cell.AddContent(24, context.Item.PeriodEnd.ToString(DateFormat));
        }));
        columns.CloseComponent();

        // Amounts are nullable and use the current culture's currency format; a null amount yields
        // a null string, which renders as an empty cell.
        AddTextColumn(columns, 26, "Net Pay", item => item.Summary.NetPay?.ToString("C"));
        AddTextColumn(columns, 34, "Gross Pay", item => item.Summary.Earnings?.ToString("C"));
        AddTextColumn(columns, 42, "Reimbursements", item => item.Summary.Reimbursements?.ToString("C"));
        AddTextColumn(columns, 50, "Employee Taxes", item => item.Summary.EmployeeTaxes?.ToString("C"));

        columns.OpenComponent<TemplateColumn<CheckEmployeePaystub>>(58);
        // This untitled column holds the action buttons in a right-aligned flex row.
        columns.AddComponentParameter(59, "CellClass", "d-flex align-center justify-end gap-5");
        AddColumnOptions(columns, 60);
        columns.AddAttribute(63, "CellTemplate", (RenderFragment<CellContext<CheckEmployeePaystub>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(64);
            cell.AddComponentParameter(65, "Text", "Download Paystub PDF");
            cell.AddAttribute(66, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudFab>(67);
                tooltip.AddComponentParameter(68, "StartIcon", DownloadIcon);
                tooltip.AddComponentParameter(69, "Size", Size.Small);
                tooltip.AddComponentParameter(70, "Color", Color.Info);
                // The lambda captures context.Item, so each button acts on its own row; creating
                // the callback with this as receiver routes the click through this component's
                // event handling.
                tooltip.AddComponentParameter(71, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => Download(context.Item)));
                tooltip.AddComponentParameter(72, "Class", "ml-auto");
                tooltip.CloseComponent();
            }));
            cell.CloseComponent();

            cell.OpenComponent<MudTooltip>(74);
            cell.AddComponentParameter(75, "Text", "View Details");
            cell.AddAttribute(76, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudFab>(77);
                tooltip.AddComponentParameter(78, "StartIcon", ViewIcon);
                tooltip.AddComponentParameter(79, "Size", Size.Small);
                tooltip.AddComponentParameter(80, "Color", Color.Success);
                tooltip.AddComponentParameter(81, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => View(context.Item)));
                tooltip.AddComponentParameter(82, "Class", "ml-auto");
                tooltip.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        columns.CloseComponent();
    }

    /// <summary>
    /// Uses seven sequence numbers starting at sequence: open, title, the three column options at
    /// sequence + 2 to + 4, the cell template and the cell content. For Net Pay at 26 that is 26 to
    /// 32, which is why callers step by 8 and the ranges never overlap.
    /// </summary>
    private static void AddTextColumn(RenderTreeBuilder columns, int sequence, string title, Func<CheckEmployeePaystub, string?> text)
    {
        columns.OpenComponent<TemplateColumn<CheckEmployeePaystub>>(sequence);
        columns.AddComponentParameter(sequence + 1, "Title", title);
        AddColumnOptions(columns, sequence + 2);
        columns.AddAttribute(sequence + 5, "CellTemplate", (RenderFragment<CellContext<CheckEmployeePaystub>>)(context => cell =>
            cell.AddContent(sequence + 6, text(context.Item))));
        columns.CloseComponent();
    }

    /// <summary>
    /// Turns off sorting, column menus and filter icons, using sequence through sequence + 2.
    /// </summary>
    private static void AddColumnOptions(RenderTreeBuilder columns, int sequence)
    {
        columns.AddComponentParameter(sequence, "Sortable", (bool?)false);
        columns.AddComponentParameter(sequence + 1, "ShowColumnOptions", (bool?)false);
        columns.AddComponentParameter(sequence + 2, "ShowFilterIcon", (bool?)false);
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadData();
        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        // Skips the query when paystubs are already on the employee, so a caller that passes them
        // in avoids a fetch.
        if (Employee.Paystubs is not null)
            return;

        // Drives the grid's Loading parameter; the render Blazor performs when this method yields
        // at the await shows the loading state.
        LoadingData = true;

        // Nothing here assigns the result; the grid shows new rows only if the state update
        // reaches Employee.Paystubs.
        await EmployeeQueries.Paystubs(
            showSuccess: false,
            updateState: true);
        
        LoadingData = false;
    }

    /// <summary>
    /// The null-forgiving operator relies on the drawer having been captured, which holds once the
    /// grid and its buttons have rendered.
    /// </summary>
    private void View(CheckEmployeePaystub paystub) => _viewEmployeePaystubDrawer!.OpenDrawer(Employee, paystub);

    private async Task Download(CheckEmployeePaystub paystub)
    {
        LoadOverlay = true;
        // The employee's public id and the paystub's payroll id select the PDF, and no success
        // message is shown.
        await EmployeeQueries.PaystubPdf(
            Employee.PublicId, 
            paystub.PayrollId,
            showSuccess: false);
        LoadOverlay = false;

        // Requests a render so that the cleared LoadOverlay flag hides the overlay.
        StateHasChanged();
    }
}
