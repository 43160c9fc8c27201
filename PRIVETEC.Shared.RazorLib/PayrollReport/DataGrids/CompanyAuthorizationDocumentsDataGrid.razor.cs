/*
 * Renders a searchable, paged MudBlazor table of company authorization documents held in the
 * Fluxor DocumentState, built in code with RenderTreeBuilder rather than markup. Data reaches the
 * grid only through DocumentQueries, which fills the store; the component reads the store back
 * through the CompanyAuthorizationDocuments property, and FluxorComponent re-renders it when that
 * injected state changes. A null list in the store means nothing has been fetched, while an empty
 * list means a fetch found nothing, and the empty-state message depends on that difference. Two
 * local flags, LoadingData and LoadOverlay, drive the grid's loading bar and a full overlay during
 * refresh and PDF download.
 */
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase;
using PRIVETEC.Shared.DTOs.Check.Document;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PayrollReport.DataGrids;

public class CompanyAuthorizationDocumentsDataGrid : FluxorComponent
{
    /// <summary>
    /// SVG markup handed to MudBlazor as icon content, inserted into the icon's svg element.
    /// </summary>
    private const string SearchIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";

    private const string RefreshIcon =
        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.73-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>";

    private const string DownloadIcon =
        "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>";

    [Inject]
    public DocumentQueries DocumentQueries { get; set; } = null!;
    [Inject]
    public IState<DocumentState> DocumentState { get; set; } = null!;

    /// <summary>
    /// Falls back to an empty list so the grid always gets a non-null Items value, even before the
    /// first fetch.
    /// </summary>
    private List<CheckCompanyAuthorizationDocument> CompanyAuthorizationDocuments =>
        DocumentState.Value.CompanyAuthorizationDocuments ?? [];

    /// <summary>
    /// True only while RefreshData awaits the query; it feeds the grid's Loading attribute and
    /// hides the empty-state block.
    /// </summary>
    private bool LoadingData { get; set; }
    /// <summary>
    /// Set around a PDF download and passed to LoadingOverlay, so the whole table is covered rather
    /// than just showing the grid's loading bar.
    /// </summary>
    private bool LoadOverlay { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // Fetches on first render only when the store has never been filled, so a list already in
        // the store is reused instead of being reloaded.
        if (DocumentState.Value.CompanyAuthorizationDocuments == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        // The flag must be set before the await so the render during the pending query shows the
        // loading bar; it is cleared once the query returns.
        LoadingData = true;

        await DocumentQueries.CompanyAuthorizationDocuments(null, false, true);

        LoadingData = false;
    }

    private async Task Download(CheckCompanyAuthorizationDocument document)
    {
        LoadOverlay = true;

        await DocumentQueries.CompanyAuthorizationDocumentPdf(document, false, true);

        LoadOverlay = false;
    }

    private string _searchString = "";

    /// <summary>
    /// Quick filter applied to each row: an empty or whitespace search keeps every row, otherwise a
    /// row matches if its label or year contains the text, ignoring case.
    /// </summary>
    private bool FilterFunc(CheckCompanyAuthorizationDocument document)
    {
        // Also covers the null that the clear button stores into _searchString.
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        if (document.Label.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        // Year is matched as text, so typing 202 keeps rows for 2020 through 2029.
        if (document.Year.ToString().Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals per call site so Blazor's diff can match the same
        // elements between renders; they must stay constant and unique within this method.
        builder.OpenComponent<MudDataGrid<CheckCompanyAuthorizationDocument>>(0);
        builder.AddAttribute(1, "Items", (IEnumerable<CheckCompanyAuthorizationDocument>)CompanyAuthorizationDocuments);
        builder.AddAttribute(2, "Bordered", false);
        builder.AddAttribute(3, "Outlined", false);
        builder.AddAttribute(4, "Elevation", 0);
        builder.AddAttribute(5, "Hover", true);
        builder.AddAttribute(6, "Dense", true);
        builder.AddAttribute(7, "Loading", LoadingData);
        builder.AddAttribute(8, "QuickFilter", new Func<CheckCompanyAuthorizationDocument, bool>(FilterFunc));
        builder.AddAttribute(9, "ToolBarContent", new RenderFragment(RenderToolBar));
        builder.AddAttribute(10, "Columns", new RenderFragment(RenderColumns));
        builder.AddAttribute(11, "PagerContent", new RenderFragment(RenderPager));
        builder.CloseComponent();

        var documents = DocumentState.Value.CompanyAuthorizationDocuments;
        var isEmpty = documents == null || !documents.Any();

        // The placeholder is suppressed during loading so it does not flash before data arrives.
        if (isEmpty && !LoadingData)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-flex flex-column py-6");

            // Non-null here means a fetch finished with no rows; null means none has run, so a
            // fetch button is offered instead.
            if (DocumentState.Value.CompanyAuthorizationDocuments != null)
            {
                builder.OpenComponent<MudText>(14);
                builder.AddAttribute(15, "Class", "mx-auto");
                builder.AddAttribute(16, "Typo", Typo.h6);
                builder.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No Documents Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(18);
                builder.AddAttribute(19, "Class", "mb-3 mx-auto");
                builder.AddAttribute(20, "Typo", Typo.h6);
                builder.AddAttribute(21, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Documents Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(22);
                builder.AddAttribute(23, "Class", "mx-auto");
                builder.AddAttribute(24, "Color", Color.Primary);
                builder.AddAttribute(25, "Variant", Variant.Outlined);
                // Uses the same RefreshData path as the toolbar button, so the grid's loading
                // state is shown either way.
                builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(27, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Fetch Documents")));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        // Rendered every time, after the grid, and shown only when LoadOverlay is true.
        builder.OpenComponent<LoadingOverlay>(28);
        builder.AddAttribute(29, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void RenderToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSpacer>(0);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(1);
        builder.AddAttribute(2, "Class", "mt-0 mb-6");
        builder.AddAttribute(3, "Immediate", true);
        builder.AddAttribute(4, "Placeholder", "Search by document name or year");
        builder.AddAttribute(5, "Adornment", Adornment.Start);
        builder.AddAttribute(6, "AdornmentIcon", SearchIcon);
        builder.AddAttribute(7, "AdornmentColor", Color.Info);
        builder.AddAttribute(8, "IconSize", Size.Medium);
        builder.AddAttribute(9, "Clearable", true);
        // Clearing sets the search to null rather than an empty string; FilterFunc treats both as
        // no filter.
        builder.AddAttribute(10, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null; }));
        builder.AddAttribute(11, "Value", _searchString);
        // Immediate is on, so each keystroke updates _searchString, and the event callback
        // re-renders the grid with the new filter.
        builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { _searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(13);
        builder.AddAttribute(14, "Text", "Refresh the data in the table");
        builder.AddAttribute(15, "Placement", Placement.Bottom);
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudIconButton>(0);
            tooltip.AddAttribute(1, "Class", "ml-3");
            tooltip.AddAttribute(2, "Icon", RefreshIcon);
            tooltip.AddAttribute(3, "Color", Color.Info);
            tooltip.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderColumns(RenderTreeBuilder builder)
    {
        AddTextColumn(builder, 0, "Jurisdiction", document => document.Jurisdiction);
        AddTextColumn(builder, 1, "Label", document => document.Label);
        AddTextColumn(builder, 2, "Year", document => document.Year);
        // Shows the weekday name, abbreviated month, two-digit day and four-digit year, using the
        // current culture's names.
        AddTextColumn(builder, 3, "Filed On", document => document.FiledOn.ToString("dddd, MMM dd, yyyy"));

        builder.OpenComponent<TemplateColumn<CheckCompanyAuthorizationDocument>>(4);
        builder.AddAttribute(5, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddAttribute(6, "ShowColumnOptions", (bool?)false);
        builder.AddAttribute(7, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(8, "Sortable", (bool?)false);
        // The outer lambda receives the row's CellContext and the inner one builds that cell, so
        // each download button closes over its own row's item.
        builder.AddAttribute(9, "CellTemplate", (RenderFragment<CellContext<CheckCompanyAuthorizationDocument>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(0);
            cell.AddAttribute(1, "Text", "Download Report");
            cell.AddAttribute(2, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudFab>(0);
                tooltip.AddAttribute(1, "Class", "ml-4");
                tooltip.AddAttribute(2, "Color", Color.Info);
                tooltip.AddAttribute(3, "StartIcon", DownloadIcon);
                tooltip.AddAttribute(4, "Size", Size.Small);
                // Passes the row's document to Download, which keeps the overlay up until the PDF
                // query completes.
                tooltip.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Download(context.Item)));
                tooltip.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Adds one sortable text column whose cells show the selector's result for each row;
    /// AddContent renders non-string values such as Year through their string form.
    /// </summary>
    private static void AddTextColumn(
        RenderTreeBuilder builder,
        int sequence,
        string title,
        Func<CheckCompanyAuthorizationDocument, object?> value)
    {
        // Wrapping each column in a region gives it its own sequence space, so the helper's fixed
        // numbers 0 to 5 do not clash across the four calls that share one builder.
        builder.OpenRegion(sequence);
        builder.OpenComponent<TemplateColumn<CheckCompanyAuthorizationDocument>>(0);
        builder.AddAttribute(1, "Title", title);
        builder.AddAttribute(2, "Sortable", (bool?)true);
        builder.AddAttribute(3, "ShowColumnOptions", (bool?)false);
        builder.AddAttribute(4, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(5, "CellTemplate", (RenderFragment<CellContext<CheckCompanyAuthorizationDocument>>)(context => cell =>
            cell.AddContent(0, value(context.Item))));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Shows the pager only when there is at least one document, so the empty-state message is not
    /// accompanied by an empty pager.
    /// </summary>
    private void RenderPager(RenderTreeBuilder builder)
    {
        var documents = DocumentState.Value.CompanyAuthorizationDocuments;

        if (documents != null && documents.Any())
        {
            builder.OpenComponent<MudDataGridPager<CheckCompanyAuthorizationDocument>>(0);
            builder.CloseComponent();
        }
    }
}
