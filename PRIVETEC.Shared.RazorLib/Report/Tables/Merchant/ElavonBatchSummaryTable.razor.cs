/*
 * Shows batch records from AggregateElavonBatchState in a MudBlazor table whose whole tree is
 * built by hand with RenderTreeBuilder instead of markup. On first initialization the queries
 * service is asked to load batches only if the state has none; the toolbar refresh button and the
 * empty-state fetch button call the same loader. The table filters rows by the toolbar search text
 * and sorts them through header labels. Each row's view button dispatches a select action and
 * links to that batch's summary route. An advanced-filter drawer is rendered after the table and
 * captured by reference so the toolbar can open it.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Batch;
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Client.Store.Store.Merchant.AggregateElavonBatchCase.Actions;
using PRIVETEC.Shared.RazorLib.Report.Drawers.Merchant;
using PRIVETEC.Shared.RazorLib.Utilities.Chips;
namespace PRIVETEC.Shared.RazorLib.Report.Tables.Merchant;

public class ElavonBatchSummaryTable : FluxorComponent
{
    /// <summary>
    /// Used only to send the selection action when a row's view button is clicked.
    /// </summary>
    [Inject]
    public IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Runs the data load; the component ignores its return value and reads batches from
    /// AggregateElavonBatchState instead.
    /// </summary>
    [Inject]
    public AggregateElavonBatchQueries AggregateElavonBatchQueries { get; set; }

    /// <summary>
    /// The FluxorComponent base re-renders this component when the state changes. A null Batches
    /// means the list was never loaded, while an empty list means it loaded with no results, and
    /// the empty-state message depends on that difference.
    /// </summary>
    [Inject]
    public IState<AggregateElavonBatchState> AggregateElavonBatchState { get; set; }

    /// <summary>
    /// Assigned by the reference capture at the end of BuildRenderTree, so it stays null until the
    /// first render completes.
    /// </summary>
    EditBatchFilterDrawer _editBatchFilterDrawer;

    /// <summary>
    /// Drives the table's loading indicator and hides the empty-state message while a fetch is in
    /// progress.
    /// </summary>
    private bool LoadingData { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // A list already in the store is reused rather than queried again when the component is
        // created a second time.
        if (AggregateElavonBatchState.Value.Batches is null)
            await RefreshData();

        await base.OnInitializedAsync();
    }

    private async Task RefreshData()
    {
        // Set before the await so that any render while the query is pending shows the loading
        // state.
        LoadingData = true;
        await AggregateElavonBatchQueries.GetAll(null, false, true);
        LoadingData = false;
    }

    private void OpenFilter()
    {
        _editBatchFilterDrawer.OpenDrawer();
    }

    /// <summary>
    /// Bound to the toolbar search field. Because the field is Immediate, every keystroke updates
    /// this value and the table filters again on the next render.
    /// </summary>
    private string _searchString = "";

    private bool FilterFunc(BatchModel batch)
    {
        // A blank or whitespace-only search shows every row. Otherwise a row matches when the
        // merchant name or merchant id contains the text, ignoring case. A null name never matches;
        // a null id would throw here.
        if (string.IsNullOrWhiteSpace(_searchString))
            return true;
        // The == true turns the null that the conditional access yields for a missing name into a
        // non-match.
        if (batch.CustomerName?.Contains(_searchString, StringComparison.OrdinalIgnoreCase) == true)
            return true;
        if (batch.MID.Contains(_searchString, StringComparison.OrdinalIgnoreCase))
            return true;
        return false;
    }

    /// <summary>
    /// Sequence numbers are fixed literals with gaps, so each fragment method can use its own
    /// range: 10 to 40 for the toolbar, 42 to 92 for headers, 94 to 155 for rows and 156 for the
    /// pager. Blazor's diffing needs them to stay the same for each source position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTable<BatchModel>>(0);
        // A null list is replaced with an empty one so the table always gets a collection; the
        // check below still tells null and empty apart.
        builder.AddComponentParameter(1, "Items", AggregateElavonBatchState.Value.Batches ?? new List<BatchModel>());
        builder.AddComponentParameter(2, "Elevation", 0);
        builder.AddComponentParameter(3, "Dense", true);
        builder.AddComponentParameter(4, "Hover", true);
        builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Sm);
        builder.AddComponentParameter(6, "Loading", LoadingData);
        // MudTable calls this once for each item to decide whether the row is shown.
        builder.AddComponentParameter(7, "Filter", new Func<BatchModel, bool>(FilterFunc));
        builder.AddComponentParameter(8, "Height", "100%");
        builder.AddComponentParameter(9, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddComponentParameter(41, "HeaderContent", (RenderFragment)BuildHeader);
        // Each row fragment closes over its own batch, so cells and click handlers refer to that
        // row's record.
        builder.AddComponentParameter(93, "RowTemplate", (RenderFragment<BatchModel>)(batch => rowBuilder => BuildRow(rowBuilder, batch)));
        builder.AddComponentParameter(155, "PagerContent", (RenderFragment)BuildPager);
        builder.CloseComponent();

        var batches = AggregateElavonBatchState.Value.Batches;
        // Example: with Batches null and no load running, "Batches Not Loaded" and a fetch button
        // appear. With an empty list, only "No Batches Found" appears. While loading, neither is
        // shown.
        if ((batches is null || !batches.Any()) && !LoadingData)
        {
            builder.OpenElement(157, "div");
            builder.AddAttribute(158, "class", "d-flex flex-column py-6");
            if (AggregateElavonBatchState.Value.Batches is not null)
            {
                builder.OpenComponent<MudText>(159);
                builder.AddComponentParameter(160, "Class", "mx-auto");
                builder.AddComponentParameter(161, "Typo", Typo.h6);
                builder.AddComponentParameter(162, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(163, "No Batches Found")));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudText>(164);
                builder.AddComponentParameter(165, "Class", "mb-3 mx-auto");
                builder.AddComponentParameter(166, "Typo", Typo.h6);
                builder.AddComponentParameter(167, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(168, "Batches Not Loaded")));
                builder.CloseComponent();

                builder.OpenComponent<MudButton>(169);
                builder.AddComponentParameter(170, "Class", "mx-auto");
                builder.AddComponentParameter(171, "Color", Color.Primary);
                builder.AddComponentParameter(172, "Variant", Variant.Outlined);
                // Same loader as the toolbar refresh button, so both buttons toggle LoadingData
                // the same way.
                builder.AddComponentParameter(173, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
                builder.AddComponentParameter(174, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(175, "Fetch Payrolls")));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        builder.OpenComponent<EditBatchFilterDrawer>(176);
        // Stores the rendered drawer instance so OpenFilter can call it.
        builder.AddComponentReferenceCapture(177, value => _editBatchFilterDrawer = (EditBatchFilterDrawer)value);
        builder.CloseComponent();
    }

    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(10);
        builder.AddComponentParameter(11, "Variant", Variant.Text);
        builder.AddComponentParameter(12, "Color", Color.Info);
        builder.AddComponentParameter(13, "Size", Size.Small);
        builder.AddComponentParameter(14, "Class", "mr-4");
        builder.AddComponentParameter(15, "StartIcon", Icons.Material.Filled.FilterList);
        // Opens the drawer captured during the parent render.
        builder.AddComponentParameter(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenFilter));
        builder.AddComponentParameter(17, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(18, "Advanced Search")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(20);
        builder.CloseComponent();

        builder.OpenComponent<MudTextField<string>>(22);
        builder.AddComponentParameter(23, "Class", "mt-0 mb-6");
        builder.AddComponentParameter(24, "Immediate", true);
        builder.AddComponentParameter(25, "Placeholder", "Search by Merchant Id or Name");
        builder.AddComponentParameter(26, "Adornment", Adornment.Start);
        builder.AddComponentParameter(27, "AdornmentIcon", Icons.Material.Filled.Search);
        builder.AddComponentParameter(28, "IconSize", Size.Medium);
        builder.AddComponentParameter(29, "Clearable", true);
        builder.AddComponentParameter(30, "Value", _searchString);
        // Creating the callback with this as receiver re-renders this component after the
        // assignment, which re-runs FilterFunc with the new text.
        builder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => _searchString = value));
        builder.CloseComponent();

        builder.OpenComponent<MudTooltip>(33);
        builder.AddComponentParameter(34, "Text", "Refresh the data in the table");
        builder.AddComponentParameter(35, "Placement", Placement.Bottom);
        builder.AddComponentParameter(36, "ChildContent", (RenderFragment)(tooltipBuilder =>
        {
            tooltipBuilder.OpenComponent<MudIconButton>(37);
            tooltipBuilder.AddComponentParameter(38, "Class", "ml-3");
            tooltipBuilder.AddComponentParameter(39, "Icon", Icons.Material.Filled.Refresh);
            tooltipBuilder.AddComponentParameter(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshData));
            tooltipBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildHeader(RenderTreeBuilder builder)
    {
        // Only this column passes an initial direction, so the table starts sorted by settlement
        // date, newest first.
        AddSortHeader(builder, 42, x => x.SettlementDate, "Settlement Date", SortDirection.Descending);
        AddSortHeader(builder, 50, x => x.CustomerName, "Merchant Name");
        AddSortHeader(builder, 57, x => x.MID, "Merchant Id");
        AddSortHeader(builder, 64, x => x.BatchAmount, "Batch Amount");
        AddSortHeader(builder, 71, x => x.Transactions.Count, "Transactions");
        AddSortHeader(builder, 78, x => x.BatchType, "Type");
        AddSortHeader(builder, 85, x => x.ContainsRefund, "Has Refund(s)");

        // An empty header cell lines up with the Options column, so the seven titled headers plus
        // this one match the eight row cells.
        builder.OpenComponent<MudTh>(92);
        builder.CloseComponent();
    }

    private static void AddSortHeader(RenderTreeBuilder builder, int sequence, Func<BatchModel, object> sortBy, string title, SortDirection? initialDirection = null)
    {
        // The region gives each call its own sequence space, so the inner numbers starting at 0
        // repeat safely across columns while the outer sequences stay spaced by seven.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.OpenComponent<MudTableSortLabel<BatchModel>>(0);
            // Left out when no direction is given, so the sort label keeps its default.
            if (initialDirection.HasValue)
                labelBuilder.AddComponentParameter(1, "InitialDirection", initialDirection.Value);
            labelBuilder.AddComponentParameter(2, "SortBy", sortBy);
            labelBuilder.AddComponentParameter(3, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(0, title)));
            labelBuilder.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Cells are added in the same order as the headers in BuildHeader, so the columns line up.
    /// </summary>
    private void BuildRow(RenderTreeBuilder builder, BatchModel batch)
    {
        // A null date gives null content, so the cell renders empty.
        AddCell(builder, 94, "Settlement Date", cell => cell.AddContent(0, batch.SettlementDate?.ToString("dddd, MMM dd, yyyy")));
        AddCell(builder, 99, "Merchant Name", cell => cell.AddContent(0, batch.CustomerName));
        AddCell(builder, 104, "Merchant Id", cell => cell.AddContent(0, batch.MID));
        // Formatted as currency for the current culture; a null amount leaves the cell empty.
        AddCell(builder, 109, "Funding Amount", cell => cell.AddContent(0, batch.BatchAmount?.ToString("C")));
        AddCell(builder, 114, "Transactions", cell => cell.AddContent(0, batch.Transactions.Count));
        AddCell(builder, 119, "Batch Type", cell => AddChip(cell, ElavonBatchChips.BatchTypeColor(batch.BatchType), batch.BatchType.Description()));
        // The chip shows the boolean's own text and turns the warning color when the batch
        // contains a refund.
        AddCell(builder, 130, "Refunds", cell => AddChip(cell, batch.ContainsRefund ? Color.Warning : Color.Default, batch.ContainsRefund));
        AddCell(builder, 141, "Options", cell =>
        {
            cell.OpenElement(0, "div");
            cell.AddAttribute(1, "class", "d-flex justify-end");
            cell.OpenComponent<MudTooltip>(2);
            cell.AddComponentParameter(3, "Text", "View Batch");
            cell.AddComponentParameter(4, "ChildContent", (RenderFragment)(tooltipBuilder =>
            {
                tooltipBuilder.OpenComponent<MudFab>(0);
                tooltipBuilder.AddComponentParameter(1, "Color", Color.Info);
                tooltipBuilder.AddComponentParameter(2, "Size", Size.Small);
                tooltipBuilder.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Search);
                // The click stores the batch in the state through the action, and the Href
                // navigates to the summary page for the batch's PublicId.
                tooltipBuilder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Dispatcher.Dispatch(new SelectAggregateElavonBatchAction(batch))));
                tooltipBuilder.AddComponentParameter(5, "Href", ReportRoutes.ElavonBatchSummary(batch.PublicId).Url);
                tooltipBuilder.CloseComponent();
            }));
            cell.CloseComponent();
            cell.CloseElement();
        });
    }

    /// <summary>
    /// With the table's Sm breakpoint, MudTable shows DataLabel beside the value when rows stack on
    /// narrow screens. The region keeps the inner sequence numbers independent for each cell.
    /// </summary>
    private static void AddCell(RenderTreeBuilder builder, int sequence, string dataLabel, RenderFragment content)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", dataLabel);
        builder.AddComponentParameter(2, "ChildContent", content);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders the content object as text inside a small label-style chip. It is used for both the
    /// enum description and the refund flag.
    /// </summary>
    private static void AddChip(RenderTreeBuilder builder, Color color, object content)
    {
        builder.OpenComponent<MudChip<string>>(0);
        builder.AddComponentParameter(1, "Class", "ma-0");
        builder.AddComponentParameter(2, "Color", color);
        builder.AddComponentParameter(3, "Size", Size.Small);
        builder.AddComponentParameter(4, "Label", true);
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(chipBuilder => chipBuilder.AddContent(0, content)));
        builder.CloseComponent();
    }

    private void BuildPager(RenderTreeBuilder builder)
    {
        // The pager is rendered only when at least one batch exists; a null or empty list leaves
        // the pager slot blank.
        if (AggregateElavonBatchState.Value.Batches?.Any() == true)
        {
            builder.OpenComponent<MudTablePager>(156);
            builder.CloseComponent();
        }
    }
}
