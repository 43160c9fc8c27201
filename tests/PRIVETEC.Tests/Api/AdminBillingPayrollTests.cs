using System.Security.Claims;
using PRIVETEC.BusinessPortal.Shared.Api.Plaid;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Payroll.Payroll;
using PRIVETEC.BusinessPortal.Shared.Services.Garridex.General;
using PRIVETEC.Shared.Client.Jwt;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.Plaid.DTOs;
using PRIVETEC.Shared.Plaid.DTOs.Requests;
using PRIVETEC.Shared.Requests.Payroll;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// The admin, bank account and payroll screens' calls through 003's services against the API stand-in.
/// </summary>
public class AdminBillingPayrollTests : IDisposable
{
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task An_added_business_user_sets_a_password_from_the_link_and_signs_in_with_the_roles_given()
    {
        // Single expects the signed-in owner to be the only business user at this point, so the
        // count of 2 below means exactly one user was added.
        var users = new BusinessUserService(await _api.SignedIn("ada@example.com"));
        var owner = (await users.GetAll(null)).Data.Single();

        // Bob gets only ViewBilling, and the role check below compares the token's roles to
        // exactly that list, so any extra role fails the test.
        var added = await users.Add(new BusinessUserModel(owner.BusinessPId) { FirstName = "Bob", LastName = "Builder", Email = "bob@example.com", Phone = "555-222-3333", Roles = [AuthRole.ViewBilling] });
        // The added user has no password yet; the link mailed to his address provides the token
        // that ResetPassword uses to set one.
        var link = _api.LastLink("bob@example.com");
        var set = await new AccountService(_api.Api()).ResetPassword(new ResetPasswordData { TokenId = link["tokenId"], Token = link["token"], Password = "Bobs#Pass1", ConfirmPassword = "Bobs#Pass1" });
        var signedIn = await new AuthenticationService(_api.Api()).Authenticate(new AuthenticationRequest { Email = "bob@example.com", Password = "Bobs#Pass1" });

        // The message names the first step that failed.
        Assert.True(added.Succeeded && set.Succeeded && signedIn.Succeeded, added.Error?.Message ?? set.Error?.Message ?? signedIn.Error?.Message);
        Assert.Equal(2, (await users.GetAll(null)).Data.Count);
        Assert.Equal([nameof(AuthRole.ViewBilling)], JwtParser.ParseClaimsFromJwt(signedIn.Data.AccessToken).Where(c => c.Type == ClaimTypes.Role).Select(c => c.Value));
    }

    [Fact]
    public async Task A_bank_account_linked_through_Plaid_is_listed_as_the_billing_account()
    {
        var http = await _api.SignedIn("ada@example.com");

        var linkToken = await new PlaidLinkService(http).CreateToken();
        var metadata = new LinkMetadata
        {
            Institution = new LinkMetadata.LinkInstitution { Name = "First Bank" },
            Accounts = [new LinkMetadata.LinkAccount { Id = "acc-1", Name = "Checking", Mask = "0000" }],
        };
        var exchanged = await new PlaidItemService(http).ExchangeToken(new ExchangeTokenRequest("public-stand-in-1", metadata));
        var items = await new PlaidService(http).GetAll();

        Assert.False(string.IsNullOrEmpty(linkToken.Data?.LinkToken));
        Assert.True(exchanged.Succeeded, exchanged.Error?.Message);
        // The nested Single calls require exactly one Plaid item holding exactly one account; that
        // account is expected to be the billing account without a separate call.
        var account = Assert.Single(Assert.Single(items.Data).PlaidAccounts);
        Assert.Equal("First Bank", items.Data[0].InstitutionName);
        Assert.True(account.IsBillingAccount);
    }

    [Fact]
    public async Task A_payroll_is_added_listed_and_approved_once()
    {
        var payrolls = new PayrollService(await _api.SignedIn("ada@example.com"));

        var added = await payrolls.Add(new AddPayrollRequest
        {
            PeriodStart = new DateOnly(2030, 1, 1), PeriodEnd = new DateOnly(2030, 1, 14), Payday = new DateOnly(2030, 1, 18),
            Deadline = new DateTimeOffset(2030, 1, 16, 0, 0, 0, TimeSpan.Zero), Type = CheckPayrollType.Regular, Frequency = CheckPayFrequency.Biweekly,
        });
        var listed = await payrolls.GetAllCheckPayrolls(new GetAllPayrollRequest());
        // The first approval moves the draft to Pending, and the second must be refused because
        // the payroll is no longer a draft.
        var approved = await payrolls.Approve(added.Data.CheckPayroll.Id);
        var again = await payrolls.Approve(added.Data.CheckPayroll.Id);

        Assert.True(added.Succeeded, added.Error?.Message);
        Assert.Equal(CheckPayrollStatus.Draft, Assert.Single(listed.Data).Status);
        Assert.Equal(CheckPayrollStatus.Pending, approved.Data.Status);
        Assert.False(again.Succeeded);
    }
}
