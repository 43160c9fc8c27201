using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using PRIVETEC.BusinessPortal.Client.Pages.Home.Components.Cards;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Document;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Invoices;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Merchant.Invoices.Dialogs;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.Integrations;

/// <summary>
/// The browser calls many screens share, each made from a screen or query of the project as the
/// client joins them: the name and arguments the client's wwwroot scripts are called with. (The
/// session storage of the tokens is read by every screen here through ClientScreens; sign-in's
/// writing of them is tested in BusinessPortalShared/SignInTests.)
/// </summary>
public class BrowserCallsTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    /// <summary>
    /// Decodes the base64 payload a download call carries, so the CSV text can be asserted on.
    /// </summary>
    private static string Text(string base64) => Encoding.UTF8.GetString(Convert.FromBase64String(base64));

    [Fact]
    public async Task Schedule_a_call_opens_the_specialists_Calendly_page()
    {
        await using var ctx = ClientScreens.Context(await _api.SignedIn("ada@example.com"));

        // The card's only button is expected to call CalendlyInterop.schedule with a single
        // argument.
        ctx.Render<PayrollSpecialistCard>().Find("button").Click();

        Assert.Equal(["sample-specialist"], ctx.JSInterop.VerifyInvoke("CalendlyInterop.schedule").Arguments);
    }

    [Fact]
    public async Task The_payment_link_is_copied_and_the_dialog_closes()
    {
        await using var ctx = ClientScreens.Context(await _api.SignedIn("ada@example.com"));
        var dialogs = ctx.Render<MudDialogProvider>();
        var parameters = new DialogParameters
        {
            { "Invoice", new Invoice { InvoiceNumber = 7, Customer = new Customer { Name = "Grace" } } },
            { "PaymentLinkResponse", new InvoicePaymentLinkResponse("http://localhost/pay-invoice/7") },
        };
        // The dialog is shown through IDialogService, so it renders inside the MudDialogProvider
        // rendered above.
        await dialogs.InvokeAsync(() => ctx.Services.GetRequiredService<IDialogService>().ShowAsync<PaymentLinkDialog>("", parameters));

        // The info-coloured text button is the copy button.
        dialogs.Find("button.mud-info-text").Click();

        Assert.Equal(["http://localhost/pay-invoice/7"], ctx.JSInterop.VerifyInvoke("clipboard.copyToClipboard").Arguments);
        // After copying, the dialog must disappear from the provider.
        dialogs.WaitForAssertion(() => Assert.Empty(dialogs.FindAll(".mud-dialog")));
    }

    [Fact]
    public async Task The_W4_exempt_report_the_API_returns_is_saved_as_a_CSV_of_the_employees()
    {
        var http = await _api.SignedIn("ada@example.com");
        // One employee must exist for the exempt-status report to have a row.
        await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" });
        await using var ctx = ClientScreens.Context(http);

        var response = await ctx.Services.GetRequiredService<DocumentQueries>().W4ExemptStatusCsv();

        Assert.True(response.Succeeded, response.Error?.Message);
        var saved = ctx.JSInterop.VerifyInvoke("Downloader.exportBytesBase64");
        // The download call gets the file name first and the base64 CSV second.
        Assert.Equal("W4 Exempt Status.csv", saved.Arguments[0]);
        // The leading comma allows any first column. The row must end with the name, the email and
        // false.
        Assert.Contains(",Eve Example,eve@example.com,false", Text((string)saved.Arguments[1]!));
    }

    [Fact]
    public async Task The_W2_preview_counts_the_wages_of_approved_payrolls_only()
    {
        var http = await _api.SignedIn("ada@example.com");
        var eve = (await new EmployeeService(http).Add(new EmployeeDto { FirstName = "Eve", LastName = "Example", Email = "eve@example.com" })).Data;
        var payrolls = new BusinessPortal.Shared.Payroll.Payroll.PayrollService(http);
        // Creates a payroll for the given month of 2030, adds Eve with 10 regular hours at 20, and
        // saves. It returns the Check payroll id that Approve takes.
        async Task<string> PayEveFor10Hours(int month)
        {
            var payroll = (await payrolls.Add(new AddPayrollRequest
            {
                PeriodStart = new DateOnly(2030, month, 1), PeriodEnd = new DateOnly(2030, month, 14), Payday = new DateOnly(2030, month, 18),
                Deadline = new DateTimeOffset(2030, month, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
            })).Data;
            var items = new EmployeeItemService(http);
            var item = (await items.Add(new AddEmployeeItemRequest(payroll.Payroll.PublicId, eve.PublicId!.Value))).Data;
            item.Payments = [new PayrollEmployeePaymentDto { PublicId = Guid.NewGuid(), EmployeeItemPId = item.PublicId, PayRate = 20, RegularHours = 10 }];
            await items.Update(new UpdateEmployeeItemsRequest([item]));
            return payroll.CheckPayroll.Id;
        }
        // Only January's payroll is approved. February's stays unapproved, so its 200 must not
        // count.
        Assert.True((await payrolls.Approve(await PayEveFor10Hours(1))).Succeeded);
        await PayEveFor10Hours(2);
        await using var ctx = ClientScreens.Context(http);

        // download: false returns the file without calling the downloader, and includeIds: false
        // leaves id columns out.
        var preview = await ctx.Services.GetRequiredService<DocumentQueries>().W2PreviewCsv(2030, includeIds: false, download: false);

        // 10 hours × 20 = 200.00 from January only. Had February counted, the wages would be
        // 400.00.
        Assert.Equal(["year,employee_name,email,wages_tips_other_compensation", "2030,Eve Example,eve@example.com,200.00"],
            Text(preview.Data!.File).TrimEnd().Split(Environment.NewLine));
        Assert.Empty(ctx.JSInterop.Invocations["Downloader.exportBytesBase64"]);
    }

    /// <summary>
    /// Answers every request with the same success envelope holding a PDF url.
    /// </summary>
    private sealed class PaperChecksLink : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent("""{"data":{"url":"http://localhost/paper-checks/pay_1.pdf"},"succeeded":true,"statusCode":200}""", Encoding.UTF8, "application/json"),
            });
    }

    [Fact]
    public async Task Paper_checks_asked_for_in_a_new_tab_open_there()
    {
        var http = new HttpClient(new PaperChecksLink()) { BaseAddress = new Uri("http://localhost/api/") };
        // ClientScreens copies this header's parameter into session storage as the access token,
        // which gives a signed-in session. The handler ignores the header.
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", "not-read");
        await using var ctx = ClientScreens.Context(http);

        await ctx.Services.GetRequiredService<PayrollQueries>().PaperChecks("pay_1", openInNewTab: true);

        // openInNewTab: true is expected to call open with the url and "_blank".
        Assert.Equal(["http://localhost/paper-checks/pay_1.pdf", "_blank"], ctx.JSInterop.VerifyInvoke("open").Arguments);
    }

    [Fact]
    public async Task The_active_step_takes_the_dark_colour_when_local_storage_holds_dark_mode()
    {
        await using var ctx = ClientScreens.Context(await _api.SignedIn("ada@example.com"));
        // Only local storage's darkMode key returns "true".
        ctx.JSInterop.Setup<string>("localStorage.getItem", "darkMode").SetResult("true");

        // A single panel, so the only button rendered is the active step's.
        var steps = ctx.Render<TabSteps>(p => p.Add(x => x.PanelsContent, (RenderFragment)(b =>
        {
            b.OpenComponent<TabStepsPanel>(0);
            b.AddAttribute(1, nameof(TabStepsPanel.Title), "Company");
            b.CloseComponent();
        })));

        steps.WaitForAssertion(() => Assert.Contains($"background-color: {Colors.BlueGray.Darken4}", steps.Find("button").GetAttribute("style")));
    }
}
