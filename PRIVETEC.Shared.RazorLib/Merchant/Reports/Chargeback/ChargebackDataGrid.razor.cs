/*
 * Shows the chargeback report as a MudBlazor data grid fed from the Fluxor chargebacks state. On
 * first use it loads that state through the report queries, but only when no list is stored yet.
 * The toolbar holds the advanced filter, the CSV download, a search box and a refresh button. The
 * search text lives in this component and narrows rows on the client through the grid's quick
 * filter. The refresh button and the filter drawer reload the stored list itself.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Chargeback;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ChargebacksReportCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.RazorLib.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Columns;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback.Controls;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Columns;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback;

public class ChargebackDataGrid : FluxorComponent
{
    [Inject]
    private ChargebacksReportQueries ChargebacksReportQueries { get; set; } = null!;
    [Inject]
    private IState<ChargebacksReportState> ChargebacksReportState { get; set; } = null!;

    /// <summary>
    /// Read from the store on every access, so each render sees the latest list; null means nothing
    /// has been loaded yet.
    /// </summary>
    private List<BatchTransactionModel>? Chargebacks => ChargebacksReportState.Value.Chargebacks;

    private string? _searchString;
    private bool LoadingData { get; set; }

    /// <summary>
    /// Every call site keeps its own fixed sequence number, including those inside the nested
    /// fragments. Blazor relies on these numbers when diffing renders, so reusing or shifting one
    /// would pair up the wrong nodes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDataGrid<BatchTransactionModel>>(0);
        // A null list is rendered as an empty grid rather than passed on as null.
        builder.AddComponentParameter(1, "Items", (IEnumerable<BatchTransactionModel>)(Chargebacks ?? new List<BatchTransactionModel>()));
        builder.AddComponentParameter(2, "QuickFilter", (Func<BatchTransactionModel, bool>)Filter);
        builder.AddComponentParameter(3, "LoadingProgressColor", Color.Info);
        builder.AddComponentParameter(4, "Loading", LoadingData);
        builder.AddComponentParameter(5, "Elevation", 0);
        builder.AddComponentParameter(6, "Bordered", false);
        builder.AddComponentParameter(7, "Outlined", false);
        builder.AddComponentParameter(8, "Hover", true);
        builder.AddComponentParameter(9, "Dense", true);
        builder.AddComponentParameter(10, "ToolBarContent", (RenderFragment)(toolBar =>
        {
            toolBar.OpenComponent<AdvancedFilterButton>(11);
            toolBar.CloseComponent();
            toolBar.OpenComponent<DownloadReportButton>(12);
            toolBar.CloseComponent();
            toolBar.OpenComponent<MudSpacer>(13);
            toolBar.CloseComponent();
            toolBar.OpenComponent<TableSearchField>(14);
            toolBar.AddComponentParameter(15, "Placeholder", "Search by Card Brand, Card Number, or Reference No.");
            toolBar.AddComponentParameter(16, "SearchString", _searchString);
            // The callback targets this component, so each change stores the text and re-renders
            // here, which makes the grid run Filter again with the new value.
            toolBar.AddComponentParameter(17, "SearchStringChanged", EventCallback.Factory.Create<string>(this, value => _searchString = value));
            toolBar.CloseComponent();
            toolBar.OpenComponent<TableRefreshButton>(18);
            toolBar.AddComponentParameter(19, "RefreshData", (Func<Task>)RefreshData);
            toolBar.AddComponentParameter(20, "Loading", LoadingData);
            toolBar.CloseComponent();
        }));
        builder.AddComponentParameter(21, "Columns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<ChargebackDateColumn>(22);
            columns.CloseComponent();
            columns.OpenComponent<MerchantColumn>(23);
            columns.CloseComponent();
            columns.OpenComponent<MerchantIdColumn>(24);
            columns.CloseComponent();
            columns.OpenComponent<AmountColumn>(25);
            columns.CloseComponent();
            columns.OpenComponent<CardBrandColumn>(26);
            columns.CloseComponent();
            columns.OpenComponent<CardNumberColumn>(27);
            columns.CloseComponent();
            columns.OpenComponent<RefundColumn>(28);
            columns.CloseComponent();
            columns.OpenComponent<ChargebackColumn>(29);
            columns.CloseComponent();
            columns.OpenComponent<ActionsColumn>(30);
            columns.CloseComponent();
        }));
        builder.AddComponentParameter(31, "PagerContent", (RenderFragment)(pager =>
        {
            pager.OpenComponent<MudDataGridPager<BatchTransactionModel>>(32);
            pager.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        // Skips the request when the store already holds a list, so coming back to the page reuses
        // it; the refresh button is the way to force a reload.
        if (Chargebacks is not null) return;

        await RefreshData();
    }

    private async Task RefreshData()
    {
        // The flag drives the loading indicators of both the grid and the refresh button while the
        // query is awaited.
        LoadingData = true;
        await ChargebacksReportQueries.GetAll(request: null, showSuccess: false, updateState: true);
        LoadingData = false;
    }

    /// <summary>
    /// Keeps every row when the search text is null, empty or whitespace. Otherwise a row stays if
    /// its card plan, card number or reference number starts with the text, ignoring case. For
    /// example, "41" keeps card number "4111…" but drops "5141…", because only prefixes match.
    /// </summary>
    private bool Filter(BatchTransactionModel transaction)
    {
        return string.IsNullOrWhiteSpace(_searchString)
            || transaction.CardPlan.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase)
            || transaction.CardNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase)
            || transaction.ReferenceNumber.StartsWith(_searchString, StringComparison.InvariantCultureIgnoreCase);
    }
}
