/*
 * Shows the company tax documents held in the shared Fluxor DocumentState as a searchable,
 * sortable MudBlazor data grid, with a PDF download button on each row. On first initialization it
 * asks DocumentQueries to load the list only when the store holds null, so a list already in the
 * store is reused. The render tree is built by hand: the grid takes its toolbar, columns and pager
 * from separate builder methods, and an empty-state block and a loading overlay are rendered after
 * it. LoadingData brackets list fetches and LoadOverlay brackets downloads.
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

public class CompanyTaxDocumentsDataGrid : FluxorComponent
{
    [Inject] public DocumentQueries DocumentQueries { get; set; } = null!;
    #region State
    [Inject] public IState<DocumentState> DocumentState { get; set; } = null!;
    #endregion

    #region Computed Properties
    /// <summary>
    /// Falls back to an empty list so the grid never receives null Items; the render method reads
    /// the raw store value instead, to tell "not loaded" (null) from "loaded but empty".
    /// </summary>
    private List<CheckCompanyTaxDocument> CompanyTaxDocuments =>
        DocumentState.Value.CompanyTaxDocuments ?? [];
    #endregion
    #region Component State
    /// <summary>
    /// Feeds the grid's Loading attribute and also hides the empty-state block while a fetch is
    /// running.
    /// </summary>
    private bool LoadingData { get; set; } = false;
    /// <summary>
    /// Passed to the LoadingOverlay while a PDF download is awaited.
    /// </summary>
    private bool LoadOverlay { get; set; }
    #endregion
    #region Event Functions
    protected override async Task OnInitializedAsync()
    {
        // Only null triggers a fetch; an empty list counts as loaded, so opening the component
        // again does not refetch it.
        if (DocumentState.Value.CompanyTaxDocuments == null)
        {
            await RefreshData();
        }

        await base.OnInitializedAsync();
    }
    #endregion
    #region Functions
    private async Task RefreshData()
    {
        LoadingData = true;
        // Nothing is returned here; the grid reads the list from DocumentState, and a
        // FluxorComponent re-renders when an injected IState changes.
        await DocumentQueries.CompanyTaxDocuments(null, null, false, true);
        LoadingData = false;
    }

    private async Task Download(CheckCompanyTaxDocument document)
    {
        LoadOverlay = true;
        await DocumentQueries.CompanyTaxDocumentPdf(document, false, true);
        LoadOverlay = false;
    }
    #endregion
    #region Datagrid

    /// <summary>
    /// Bound to the toolbar search field; the clear button sets it to null rather than "".
    /// </summary>
    private string _searchString = "";

    private bool FilterFunc(CheckCompanyTaxDocument document)
    {
        // IsNullOrWhiteSpace covers both "" and the null left by the clear button, so either one
        // shows every row.
        if (string.IsNullOrWhiteSpace(_searchString)) return true;
        if (document.Label.Contains(_searchString, StringComparison.OrdinalIgnoreCase)) return true;
        // Year is matched as text, so "202" matches every year that contains those digits, while
        // "2023" matches only 2023.
        if (document.Year.ToString().Contains(_searchString, StringComparison.OrdinalIgnoreCase)) return true;

        return false;
    }

    #endregion
    #region Layout
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Every sequence number is a fixed literal, which lets the renderer diff each pass against
        // the last one.
        builder.OpenComponent<MudDataGrid<CheckCompanyTaxDocument>>(0);
        builder.AddAttribute(1, "Items", (IEnumerable<CheckCompanyTaxDocument>)CompanyTaxDocuments);
        builder.AddAttribute(2, "Bordered", false);
        builder.AddAttribute(3, "Outlined", false);
        builder.AddAttribute(4, "Elevation", 0);
        builder.AddAttribute(5, "Hover", true);
        builder.AddAttribute(6, "Dense", true);
        builder.AddAttribute(7, "Loading", LoadingData);
        // MudDataGrid applies this predicate to each item to decide which rows are shown.
        builder.AddAttribute(8, "QuickFilter", new Func<CheckCompanyTaxDocument, bool>(FilterFunc));
        builder.AddAttribute(9, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddAttribute(10, "Columns", (RenderFragment)BuildColumns);
        builder.AddAttribute(11, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();

        var documents = DocumentState.Value.CompanyTaxDocuments;
        // With null, the user sees "Documents Not Loaded" and a fetch button; with an empty list,
        // the user sees "No Documents Found". Neither message appears while LoadingData is true,
        // so the spinner is not paired with a message that is out of date.
        if ((documents == null || !documents.Any()) && !LoadingData)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "d-flex flex-column py-6");
            if (documents != null)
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
                builder.AddAttribute(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddAttribute(27, "ChildContent", (RenderFragment)(text => text.AddContent(0, "Fetch Documents")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // Rendered on every pass and handed the current LoadOverlay value.
        builder.OpenComponent<LoadingOverlay>(28);
        builder.AddAttribute(29, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        // The spacer pushes the search field and the refresh button to the right edge of the
        // toolbar.
        builder.OpenComponent<MudSpacer>(0);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(1);
        builder.AddAttribute(2, "Class", "mt-0 mb-6");
        // Immediate sends ValueChanged on each keystroke, so the rows filter as the user types.
        builder.AddAttribute(3, "Immediate", true);
        builder.AddAttribute(4, "Placeholder", "Search by document name or year");
        builder.AddAttribute(5, "Adornment", Adornment.Start);
        builder.AddAttribute(6, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddAttribute(7, "AdornmentColor", Color.Info);
        builder.AddAttribute(8, "IconSize", Size.Medium);
        builder.AddAttribute(9, "Clearable", true);
        builder.AddAttribute(10, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _searchString = null!; }));
        builder.AddAttribute(11, "Value", _searchString);
        // An EventCallback created with this re-renders the component once the handler runs, and
        // the grid then filters again using the new _searchString.
        builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _searchString = value; }));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(13);
        builder.AddAttribute(14, "Text", "Refresh the data in the table");
        builder.AddAttribute(15, "Placement", Placement.Top);
        builder.AddAttribute(16, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudIconButton>(0);
            content.AddAttribute(1, "Class", "ml-3");
            content.AddAttribute(2, "Icon", Icons.Material.Filled.Refresh);
            content.AddAttribute(3, "Color", Color.Info);
            // Refetches even when a list is already loaded, unlike OnInitializedAsync.
            content.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildColumns(RenderTreeBuilder builder)
    {
        // Sequences step by 10 because AddTextColumn uses sequence through sequence+5; the action
        // column starts at 50, after the last block (40–45).
        AddTextColumn(builder, 0, "Jurisdiction", document => document.Jurisdiction);
        AddTextColumn(builder, 10, "Label", document => document.Label);
        AddTextColumn(builder, 20, "Year", document => document.Year);
        // Format gives the full weekday name, a three-letter month, a two-digit day and a
        // four-digit year.
        AddTextColumn(builder, 30, "Filed On", document => document.FiledOn.ToString("dddd, MMM dd, yyyy"));
        AddTextColumn(builder, 40, "Description", document => document.Description);

        // The action column has no title and cannot be sorted, filtered or given column options;
        // it only holds the download button.
        builder.OpenComponent<TemplateColumn<CheckCompanyTaxDocument>>(50);
        builder.AddAttribute(51, "CellClass", "d-flex align-center justify-end gap-5");
        builder.AddAttribute(52, "ShowColumnOptions", (bool?)false);
        builder.AddAttribute(53, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(54, "Sortable", (bool?)false);
        builder.AddAttribute(55, "CellTemplate", (RenderFragment<CellContext<CheckCompanyTaxDocument>>)(context => cell =>
        {
            cell.OpenComponent<MudTooltip>(0);
            cell.AddAttribute(1, "Text", "Download Report");
            cell.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudFab>(0);
                content.AddAttribute(1, "Class", "ml-4");
                content.AddAttribute(2, "Color", Color.Info);
                content.AddAttribute(3, "StartIcon", Icons.Material.Filled.Download);
                content.AddAttribute(4, "Size", Size.Small);
                // context.Item is captured for each row, so each button downloads its own
                // document.
                content.AddAttribute(5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Download(context.Item)));
                content.CloseComponent();
            }));
            cell.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds one sortable text column; cellValue's result is written as the cell content, so Year
    /// and other non-string values are rendered from the object directly.
    /// </summary>
    private static void AddTextColumn(RenderTreeBuilder builder, int sequence, string title, Func<CheckCompanyTaxDocument, object?> cellValue)
    {
        builder.OpenComponent<TemplateColumn<CheckCompanyTaxDocument>>(sequence);
        builder.AddAttribute(sequence + 1, "Title", title);
        builder.AddAttribute(sequence + 2, "Sortable", (bool?)true);
        builder.AddAttribute(sequence + 3, "ShowColumnOptions", (bool?)false);
        builder.AddAttribute(sequence + 4, "ShowFilterIcon", (bool?)false);
        builder.AddAttribute(sequence + 5, "CellTemplate", (RenderFragment<CellContext<CheckCompanyTaxDocument>>)(context => cell =>
            cell.AddContent(0, cellValue(context.Item))));
        builder.CloseComponent();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The pager is left out when the list is null or empty; "?.Any() == true" treats null as
        // false.
        if (DocumentState.Value.CompanyTaxDocuments?.Any() == true)
        {
            builder.OpenComponent<MudDataGridPager<CheckCompanyTaxDocument>>(0);
            builder.CloseComponent();
        }
    }
    #endregion
}
