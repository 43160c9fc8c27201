/*
 * Shows an employee's tax documents in a MudBlazor data grid that is built by hand in
 * BuildRenderTree. The grid has five read-only text columns, a column with a download button on
 * each row, a pager, and a loading overlay. When the component initializes, LoadData fetches the
 * documents once and raises the grid's Loading flag while it waits. Download asks DocumentQueries
 * for a document's PDF while LoadOverlay shows the overlay.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Employee.DataGrids;

public class EmployeeDocumentsDataGrid : ComponentBase
{
    /// <summary>
    /// Inner SVG markup without an svg wrapper, passed to each row's MudFab as its StartIcon.
    /// </summary>
    private const string DownloadIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>";

    [Inject]
    public EmployeeQueries EmployeeQueries { get; set; }

    [Inject]
    public DocumentQueries DocumentQueries { get; set; }

    [Parameter, EditorRequired]
    public EmployeeDto Employee { get; set; }

    /// <summary>
    /// Starts empty so the grid can render with no rows before the fetch finishes.
    /// </summary>
    private List<CheckEmployeeTaxDocument> Documents { get; set; } = [];

    private bool LoadingData { get; set; }

    private bool LoadOverlay { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders, and
    /// each nested fragment numbers its own builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<CheckEmployeeTaxDocument>>(0);
        builder.AddComponentParameter(1, "Items", Documents);
        builder.AddComponentParameter(2, "Bordered", false);
        builder.AddComponentParameter(3, "Outlined", false);
        builder.AddComponentParameter(4, "Elevation", 0);
        builder.AddComponentParameter(5, "Hover", true);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // The grid renders the Columns fragment to register its columns, so columns are declared
        // as components inside it.
        builder.AddAttribute(7, "Columns", (RenderFragment)(columns =>
        {
            AddTextColumn(columns, 8, "Label", document => document.Label);
            AddTextColumn(columns, 9, "Jurisdiction", document => document.Jurisdiction);
            AddTextColumn(columns, 10, "Category", document => document.Category.Description());
            AddTextColumn(columns, 11, "Year", document => document.Year);
            // The format gives a short month name, a two-digit day and a four-digit year.
            AddTextColumn(columns, 12, "Filed On", document => document.FiledOn.ToString("MMM dd, yyyy"));

            columns.OpenComponent<TemplateColumn<CheckEmployeeTaxDocument>>(13);
            columns.AddComponentParameter(14, "CellClass", "d-flex align-center justify-end gap-3");
            columns.AddComponentParameter(15, "ShowColumnOptions", false);
            columns.AddComponentParameter(16, "ShowFilterIcon", false);
            columns.AddComponentParameter(17, "Sortable", false);
            // context.Item is the row's document, and the click lambda captures it, so each button
            // downloads its own row.
            columns.AddAttribute(18, "CellTemplate", (RenderFragment<CellContext<CheckEmployeeTaxDocument>>)(context => cell =>
            {
                cell.OpenComponent<MudTooltip>(19);
                cell.AddComponentParameter(20, "Text", "Download");
                cell.AddAttribute(21, "ChildContent", (RenderFragment)(tooltip =>
                {
                    tooltip.OpenComponent<MudFab>(22);
                    tooltip.AddComponentParameter(23, "StartIcon", DownloadIcon);
                    tooltip.AddComponentParameter(24, "Size", Size.Small);
                    tooltip.AddComponentParameter(25, "Color", Color.Primary);
                    // Using this component as the receiver makes Blazor re-render it around the
                    // handler, so the overlay appears once Download yields at its await.
                    tooltip.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Download(context.Item)));
                    tooltip.AddComponentParameter(27, "Class", "ml-auto");
                    tooltip.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }));
        builder.AddAttribute(28, "PagerContent", (RenderFragment)(pager =>
        {
            pager.OpenComponent<MudDataGridPager<CheckEmployeeTaxDocument>>(29);
            pager.CloseComponent();
        }));
        builder.CloseComponent();

        // Rendered after the grid as a sibling, with LoadOverlay controlling whether it shows.
        builder.OpenComponent<LoadingOverlay>(30);
        builder.AddComponentParameter(31, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wrapping each column in a region restarts sequence numbering at 0, so the five calls can
    /// share the same inner numbers without clashing.
    /// </summary>
    private static void AddTextColumn(RenderTreeBuilder builder, int sequence, string title, Func<CheckEmployeeTaxDocument, object> value)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<TemplateColumn<CheckEmployeeTaxDocument>>(0);
        builder.AddComponentParameter(1, "Title", title);
        builder.AddComponentParameter(2, "Sortable", false);
        builder.AddComponentParameter(3, "ShowColumnOptions", false);
        builder.AddComponentParameter(4, "ShowFilterIcon", false);
        builder.AddAttribute(5, "CellTemplate", (RenderFragment<CellContext<CheckEmployeeTaxDocument>>)(context => cell =>
        {
            cell.AddContent(0, value(context.Item));
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// ComponentBase renders once when this method first yields, which shows the grid in its
    /// loading state. It renders again after the method completes, which shows the rows.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await LoadData();

        await base.OnInitializedAsync();
    }

    private async Task LoadData()
    {
        LoadingData = true;

        var document = await EmployeeQueries.EmployeeTaxDocuments();

        // A null Data becomes an empty list, so the grid always receives a list.
        Documents = document.Data ?? [];

        LoadingData = false;
    }

    private async Task Download(CheckEmployeeTaxDocument document)
    {
        LoadOverlay = true;

        await DocumentQueries.EmployeeTaxDocumentPdf(document);

        LoadOverlay = false;

        // Requests a render so that the cleared overlay is removed.
        StateHasChanged();
    }
}
