/*
 * Hosts the chargebacks filter form in a side drawer. OpenDrawer stores the request's Copy result,
 * which opens the drawer and gives the form its model. Applying the filter dispatches that request
 * to the Fluxor store and reloads the chargebacks, with a loading overlay shown during the reload.
 * The drawer closes only when the reload succeeds.
 */
using PRIVETEC.Shared.Client.Store.Queries.Merchant.Chargeback;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.RazorLib.Merchant.Reports.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Chargeback;

public class EditChargebacksRequestDrawer : ComponentBase
{
    [Inject]
    private ChargebacksReportQueries ChargebacksReportQueries { get; set; } = null!;
    [Inject]
    private IDispatcher Dispatcher { get; set; } = null!;

    /// <summary>
    /// Doubles as the open flag: non-null means the drawer is open and holds the request being
    /// edited.
    /// </summary>
    private TransactionsRequest? ChargebacksRequestCopy { get; set; }
    private bool LoadOverlay { get; set; }
    private bool IsOpen
    {
        get => ChargebacksRequestCopy is not null;
        // Setting true keeps the current request, so it cannot open a closed drawer on its own.
        // Setting false drops the request, which discards any edits not yet applied.
        set => ChargebacksRequestCopy = value ? ChargebacksRequestCopy : null;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Drawer>(0);
        builder.AddComponentParameter(1, "Open", IsOpen);
        builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "w-100");
            header.OpenComponent<MudText>(6);
            header.AddComponentParameter(7, "Class", "fw-bold");
            header.AddComponentParameter(8, "Typo", Typo.h5);
            header.AddComponentParameter(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Chargebacks Filter")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(11, "DrawerContent", (RenderFragment)(content =>
        {
            content.OpenElement(12, "div");
            content.AddAttribute(13, "class", "d-flex flex-column h-100");
            // The form renders only while a request exists, because it needs one to bind to.
            if (ChargebacksRequestCopy is not null)
            {
                content.OpenComponent<TransactionsRequestForm>(14);
                content.AddComponentParameter(15, "TransactionsRequest", ChargebacksRequestCopy);
                content.AddComponentParameter(16, "OnSubmitAsync", (Func<Task>)Search);
                content.AddComponentParameter(17, "ButtonText", "Apply Filter");
                content.AddComponentParameter(18, "ShowBusinesses", false);
                content.CloseComponent();
            }
            content.CloseElement();
        }));
        builder.CloseComponent();
        builder.OpenComponent<LoadingOverlay>(19);
        builder.AddComponentParameter(20, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    public void OpenDrawer(TransactionsRequest request)
    {
        ChargebacksRequestCopy = request.Copy();

        // Needed because callers such as the filter button invoke this from their own handlers,
        // which do not re-render this drawer.
        StateHasChanged();
    }

    private async Task Search()
    {
        if (ChargebacksRequestCopy is null) return;

        // The explicit render makes the overlay show before the await begins, not after it.
        LoadOverlay = true;
        StateHasChanged();

        // The edited request reaches the store before the query runs; the query itself is called
        // with a null request argument.
        Dispatcher.Dispatch(new Client.Store.Store.Merchant.ChargebacksReportCase.Actions.UpdateChargebacksRequestAction(ChargebacksRequestCopy));

        var httpResult = await ChargebacksReportQueries.GetAll(request: null, showSuccess: false, updateState: true);

        LoadOverlay = false;
        StateHasChanged();

        // On failure the drawer stays open with the entered values, so the user can adjust them
        // and apply again.
        if (httpResult.Succeeded) IsOpen = false;
    }
}
