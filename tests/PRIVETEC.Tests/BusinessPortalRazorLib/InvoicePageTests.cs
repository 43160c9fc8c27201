using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.BusinessPortal.RazorLib.Merchant.Invoices;
using PRIVETEC.Shared.Client.Merchant.Customers;
using PRIVETEC.Shared.Client.Merchant.Invoices;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.RazorLib.Shared.Dialogs;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.Integrations;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalRazorLib;

/// <summary>
/// The invoice page has two routes: /merchant/invoices/{id} and, from a customer's invoice list,
/// /merchant/customers/{customer}/invoices/{id}. A deleted invoice leads back to the list it came from.
/// </summary>
public class InvoicePageTests
{
    private static readonly PortalApiFactory Api = new();

    [Fact]
    public async Task Deleting_an_invoice_returns_to_the_list_of_the_route_it_was_opened_by()
    {
        var http = await Api.SignedIn("invoice-page@example.com");
        var business = (await http.GetFromJsonAsync<JsonObject>("Business/Get"))!["data"]!["publicId"]!.ToString();
        var root = Api.CreateClient();
        await root.PostAsJsonAsync($"/stand-in/records/Merchant?businessPId={business}", new { mid = "8012345678" });
        var terminal = await (await root.PostAsJsonAsync($"/stand-in/records/MerchantTerminal?businessPId={business}", new { mid = "8012345678", terminalName = "Front Desk" }))
            .Content.ReadFromJsonAsync<JsonObject>();
        var terminalPId = Guid.Parse(terminal!["data"]![0]!["publicId"]!.ToString());
        var request = new CreateCustomerRequest { Name = "Grace Hopper" };
        request.PrimaryEmail.Email = "grace@example.com";
        request.PrimaryPhone.Phone = "512 555 0123";
        request.PrimaryAddress.Street1 = "2 Navy Way"; request.PrimaryAddress.City = "Arlington";
        request.PrimaryAddress.Zipcode = "22201"; request.PrimaryAddress.State = USState.TX;
        var customer = (await new CustomerService(http).Add(request)).Data!;

        await using var ctx = ClientScreens.Context(http);
        var dialogs = ctx.Render<MudDialogProvider>();
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();

        async Task<string> OpenAndDelete(Guid? customerPId)
        {
            var invoice = (await new InvoiceService(http).Add(new CreateInvoiceRequest(terminalPId, customer.PublicId))).Data!;
            var page = ctx.Render<_Invoice>(p => p.Add(x => x.CustomerPId, customerPId).Add(x => x.InvoicePId, invoice.PublicId));
            page.WaitForAssertion(() => Assert.Contains($"Invoice #{invoice.InvoiceNumber}", page.Markup));
            await page.Find("button.mud-fab-error").ClickAsync(new MouseEventArgs());
            dialogs.WaitForAssertion(() => dialogs.FindComponent<ConfirmDialog>());
            // Confirm, as the dialog's button does once the invoice id is typed.
            await dialogs.InvokeAsync(dialogs.FindComponents<ConfirmDialog>().Last().Instance.SubmitActionAsync);
            return new Uri(navigation.Uri).AbsolutePath;
        }

        Assert.Equal("/merchant/invoices", await OpenAndDelete(null));
        Assert.Equal($"/merchant/customers/{customer.PublicId}/invoices", await OpenAndDelete(customer.PublicId));
    }
}
