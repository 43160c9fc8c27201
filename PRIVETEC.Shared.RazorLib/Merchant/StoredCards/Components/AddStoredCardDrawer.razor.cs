/*
 * Drawer that collects a card-token request and passes it to the Lightbox stored-card interop.
 * OpenDrawer builds a fresh LightboxTokenRequest, and that request existing is what opens the
 * drawer and lets the form render. Submit adds the selected terminal and awaits the interop, which
 * reports back through OnRequestCompleted and can switch the loading overlay through
 * SetLoadOverlay. A successful result clears the request, which closes the drawer; a failed one
 * leaves the form as it is.
 */
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Converge;
using PRIVETEC.Shared.Merchant.Lightbox;
using PRIVETEC.Shared.Merchant.StoredCards;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.RazorLib.JsInterop;
using PRIVETEC.Shared.RazorLib.Merchant.Transactions.Forms;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.Drawers;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.StoredCards.Components;

public class AddStoredCardDrawer : ComponentBase
{
	/// <summary>
	/// When true, OpenDrawer puts the selected customer's public id on the request; otherwise
	/// CustomerPId stays null.
	/// </summary>
	[CascadingParameter(Name = "CustomerRequest")]
	public bool CustomerRequest { get; set; }
	[Inject]
	private IState<CustomerState> CustomerState { get; set; } = null!;
	[Inject]
	private IState<MerchantTerminalState> MerchantTerminalState { get; set; } = null!;
	[Inject]
	private LightboxStoredCardInterop LightboxStoredCardInterop { get; set; } = null!;
	
	/// <summary>
	/// Doubles as the open flag: non-null means the drawer is open and the form has a request to
	/// bind to.
	/// </summary>
	private LightboxTokenRequest? LightboxTokenRequest { get; set; }
	private bool LoadOverlay { get; set; }
	
	/// <summary>
	/// Setting true keeps whatever request exists and cannot create one, so only OpenDrawer really
	/// opens the drawer; setting false discards the request and anything entered into it.
	/// </summary>
	private bool IsOpen
	{
		get => LightboxTokenRequest is not null;
		set => LightboxTokenRequest = value ? LightboxTokenRequest : null;
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Drawer>(0);
		builder.AddComponentParameter(1, "Open", IsOpen);
		// Closing the drawer from its own controls goes through IsOpen and so clears the request.
		builder.AddComponentParameter(2, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => IsOpen = value));
		builder.AddAttribute(3, "HeaderContent", (RenderFragment)(header =>
		{
			header.OpenElement(4, "div");
			header.AddAttribute(5, "class", "d-flex align-center gap-3 w-100");
			header.OpenComponent<MudText>(6);
			header.AddComponentParameter(7, "Class", "fw-bold");
			header.AddComponentParameter(8, "Typo", Typo.h6);
			header.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Add Stored Card")));
			header.CloseComponent();
			header.CloseElement();
		}));
		builder.AddAttribute(11, "DrawerContent", (RenderFragment)(content =>
		{
			content.OpenElement(12, "div");
			content.AddAttribute(13, "class", "d-flex flex-column h-100");
			content.OpenComponent<AuthorizationView<AuthRole>>(14);
			content.AddComponentParameter(15, "Role", AuthRole.CreateStoredCard);
			content.AddComponentParameter(16, "AuthorizedContent", (RenderFragment)(authorized =>
			{
				// A null request means the drawer is closed, so the form is not rendered.
				if (LightboxTokenRequest is null)
					return;

				authorized.OpenComponent<TokenRequestForm>(17);
				authorized.AddComponentParameter(18, "Request", LightboxTokenRequest);
				authorized.AddComponentParameter(19, "ButtonText", "Add Stored Card");
				authorized.AddComponentParameter(20, "OnSubmitAsync", (Func<Task>)Submit);
				authorized.CloseComponent();
			}));
			content.CloseComponent();
			content.CloseElement();
		}));
		builder.CloseComponent();
		// Rendered next to the drawer rather than inside it, so its visibility does not depend on
		// the drawer being open.
		builder.OpenComponent<LoadingOverlay>(21);
		builder.AddComponentParameter(22, "Loading", LoadOverlay);
		builder.CloseComponent();
	}
	
	public void OpenDrawer()
	{
		LightboxTokenRequest = new()
		{
			TransactionType = TransactionType.CCGetToken,
			CustomerPId = CustomerRequest ? CustomerState.Value.SelectedCustomer?.PublicId : null,
		};
        IsOpen = true;
        StateHasChanged();
	}

	private async Task Submit()
	{
		if (LightboxTokenRequest is null)
			return;

		// The terminal is read at submit time, not at open time, so a terminal changed while the
		// drawer is open is still used; it is null when none is selected.
		LightboxTokenRequest.TerminalPId = MerchantTerminalState.Value.SelectedMerchantTerminal?.PublicId;
		
		SetLoadOverlay(true);
		// The interop receives SetLoadOverlay so it can show or hide the overlay during its own
		// flow; the call after the await leaves it hidden once the await returns.
		await LightboxStoredCardInterop.Initiate(LightboxTokenRequest, OnRequestCompleted, SetLoadOverlay);	
		SetLoadOverlay(false);
	}

	private void OnRequestCompleted(HttpResult<StoredCard> response)
	{
		// A failed result leaves the drawer and its request unchanged.
		if (!response.Succeeded)
			return;

		IsOpen = false;
		StateHasChanged();
	}

	private void SetLoadOverlay(bool load)
	{
		LoadOverlay = load;
		StateHasChanged();
	}
}
