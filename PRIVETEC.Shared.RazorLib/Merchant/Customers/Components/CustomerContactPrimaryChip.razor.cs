/*
 * Shows a small chip labelled Primary or Secondary for one customer contact; clicking a secondary
 * contact's chip asks the contact service to make it the primary one. An overlay shows while the
 * request runs, and the result is reported in a snackbar. On success the Customer parameter's
 * contacts list is replaced with the response and an UpdateCustomerAction is dispatched with that
 * customer.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions.Customers;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using MudBlazor.Utilities;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Components;

public class CustomerContactPrimaryChip : ComponentBase
{
    [Parameter, EditorRequired] public Customer Customer { get; set; }
    [Parameter, EditorRequired] public CustomerContact Contact { get; set; }

    [Inject] private ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;
    [Inject] private ICustomerContactService CustomerContactService { get; set; } = null!;
    [Inject] private IDispatcher Dispatcher { get; set; }

    /// <summary>
    /// Both values are recomputed on every render from Contact.IsPrimary.
    /// </summary>
    private string ChipText => Contact.IsPrimary ? "Primary" : "Secondary";
    private Color ChipColor => Contact.IsPrimary ? Color.Warning : Color.Inherit;
    private bool LoadOverlay { get; set; }

    private async Task SetPrimary()
    {
        // Clicking the primary contact's chip sends no request.
        if (Contact.IsPrimary || Customer is null)
            return;

        LoadOverlay = true;
        StateHasChanged();

        var request = new SetPrimaryCustomerContactRequest(Contact.CustomerPId, Contact.PublicId);

        var response = await CustomerContactService.SetPrimary(request);

        SnackbarErrorHandler.ShowResult(response, "Contacts Updated");

        LoadOverlay = false;
        StateHasChanged();

        if (!response.Succeeded)
            return;

        // Replacing the whole list means every contact's IsPrimary flag comes from the response,
        // so the previous primary changes too.
        Customer.Contacts = response.Data;
        Dispatcher.Dispatch(new UpdateCustomerAction(Customer));
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudChip<string>>(0);
        __builder.AddComponentParameter(1, "Label", true);
        __builder.AddComponentParameter(2, "Size", Size.Small);
        // The click is always wired up; the guard inside SetPrimary ignores clicks on the primary
        // chip.
        __builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(SetPrimary)));
        __builder.AddComponentParameter(4, "Color", ChipColor);
        __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(6, ChipText);
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(7, "\n\n");
        __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Components.LoadingOverlay>(8);
        __builder.AddComponentParameter(9, "Loading", LoadOverlay);
        __builder.CloseComponent();
    }
}
