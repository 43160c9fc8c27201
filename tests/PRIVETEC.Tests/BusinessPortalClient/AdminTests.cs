/*
 * Each test drives the admin business users table in bUnit against its own in-process API: it
 * signs in a new owner, adds the user Grace through BusinessUserService, renders
 * BusinessUsersTable in ClientScreens as an Admin, opens her row's drawer and then works either
 * the Add Roles dialog or the Edit Mode switch. The outcome is checked twice, once in the rendered
 * markup and once in the roles the API returns through AuthorizationService. This confirms that
 * the screen and the stored data agree.
 */
using Bunit;
using PRIVETEC.BusinessPortal.Client.Pages.Admin.Tables.BusinessUser;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Services.Garridex.General;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalClient;

/// <summary>/admin: the business users table, a user's details drawer and AddRolesDialog.</summary>
public class AdminTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets a fresh API host and
    /// store, which Dispose then tears down.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    [Fact]
    public async Task Roles_picked_in_AddRolesDialog_are_given_to_the_user_viewed_from_the_users_table()
    {
        // One signed-in client serves both the screens and the direct service calls, so the screen
        // and the final role check see the same business.
        var http = await _api.SignedIn("admin@example.com");
        // The new user's business id comes from Business/Get, and Data is the created user, whose
        // Id is used for the final role lookup.
        var grace = (await new BusinessUserService(http).Add(new BusinessUserModel(await ClientScreens.BusinessId(http))
            { FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com", Phone = "555-987-6543" })).Data;
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        var table = screens.Render<BusinessUsersTable>();
        // The table fills only after the API answers, so WaitForAssertion keeps re-checking the
        // markup until Grace's row appears.
        table.WaitForAssertion(() => Assert.Contains("Grace Hopper", table.Markup));
        // The first button in Grace's row opens her details drawer, and Single fails if more than
        // one row names her.
        table.FindAll("tr").Single(row => row.TextContent.Contains("Grace Hopper")).QuerySelector("button")!.Click();
        table.WaitForAssertion(() => Assert.Contains("User does not have any roles", table.Markup));
        // The dialog renders under the Dialogs provider and not inside the table, so the following
        // finds look in screens.Dialogs.
        table.FindAll("button").Single(button => button.TextContent.Trim() == "Add Roles").Click();
        screens.Dialogs.WaitForAssertion(() => Assert.Contains("Manage Payroll", screens.Dialogs.Markup));
        screens.Dialogs.FindAll(".mud-chip").Single(chip => chip.TextContent.Trim() == "Manage Payroll").Click();
        // The dialog's submit button carries the same "Add Roles" text as the drawer's button, but
        // this search is made in Dialogs.
        screens.Dialogs.FindAll("button").Single(button => button.TextContent.Trim() == "Add Roles").Click();

        table.WaitForAssertion(() => Assert.DoesNotContain("User does not have any roles", table.Markup));
        Assert.Contains("Manage Payroll", table.Markup);
        // Assert.Equal on sequences is order-sensitive, so the user must hold exactly
        // ManagePayroll and nothing else.
        Assert.Equal([AuthRole.ManagePayroll], (await new AuthorizationService(http).Get(grace.Id)).Data);
    }

    /// <summary>Add Roles pressed with no role picked closes the dialog and leaves the user's roles as they were.</summary>
    [Fact]
    public async Task AddRolesDialog_submitted_with_nothing_picked_changes_no_role()
    {
        var http = await _api.SignedIn("nothing@example.com");
        var grace = (await new BusinessUserService(http).Add(new BusinessUserModel(await ClientScreens.BusinessId(http))
            { FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com", Phone = "555-987-6543", Roles = [AuthRole.ViewBilling] })).Data;
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        var table = screens.Render<BusinessUsersTable>();
        table.WaitForAssertion(() => Assert.Contains("Grace Hopper", table.Markup));
        table.FindAll("tr").Single(row => row.TextContent.Contains("Grace Hopper")).QuerySelector("button")!.Click();
        table.WaitForAssertion(() => Assert.Contains("User Roles", table.Markup));
        table.FindAll("button").Single(button => button.TextContent.Trim() == "Add Roles").Click();
        screens.Dialogs.WaitForAssertion(() => Assert.Contains("Manage Payroll", screens.Dialogs.Markup));
        // Submitted without clicking any chip.
        screens.Dialogs.FindAll("button").Single(button => button.TextContent.Trim() == "Add Roles").Click();

        // The dialog counts as closed once its role chips are gone from the Dialogs markup.
        screens.Dialogs.WaitForAssertion(() => Assert.DoesNotContain("Manage Payroll", screens.Dialogs.Markup));
        Assert.Equal([AuthRole.ViewBilling], (await new AuthorizationService(http).Get(grace.Id)).Data);
    }

    /// <summary>A role picked in Edit Mode and then dropped by turning Edit Mode off leaves the user's roles as they were; picked and saved, it shows.</summary>
    [Fact]
    public async Task A_role_picked_in_an_edit_is_given_to_the_user_only_when_saved()
    {
        var http = await _api.SignedIn("cancel@example.com");
        var grace = (await new BusinessUserService(http).Add(new BusinessUserModel(await ClientScreens.BusinessId(http))
            { FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com", Phone = "555-987-6543", Roles = [AuthRole.ViewBilling] })).Data;
        await using var screens = new ClientScreens(http, AuthRole.Admin);

        var table = screens.Render<BusinessUsersTable>();
        table.WaitForAssertion(() => Assert.Contains("Grace Hopper", table.Markup));
        table.FindAll("tr").Single(row => row.TextContent.Contains("Grace Hopper")).QuerySelector("button")!.Click();
        // The test expects the ViewBilling role to be shown with the label "View Statements".
        table.WaitForAssertion(() => Assert.Contains("View Statements", table.Markup));
        // Switching Edit Mode on brings up the role chips and the Update User button.
        table.Find(".mud-switch input").Change(true);
        table.WaitForAssertion(() => Assert.Contains("Update User", table.Markup));
        table.FindAll(".mud-chip").Single(chip => chip.TextContent.Trim() == "Manage Payroll").Click();
        // Switching Edit Mode off without saving must drop the chip that was picked.
        table.Find(".mud-switch input").Change(false);

        table.WaitForAssertion(() => Assert.DoesNotContain("Update User", table.Markup));
        Assert.Contains("View Statements", table.Markup);
        Assert.DoesNotContain("Manage Payroll", table.Markup);

        table.Find(".mud-switch input").Change(true);
        table.WaitForAssertion(() => Assert.Contains("Update User", table.Markup));
        // Second pass: the same chip is picked again and this time saved with Update User.
        table.FindAll(".mud-chip").Single(chip => chip.TextContent.Trim() == "Manage Payroll").Click();
        table.FindAll("button").Single(button => button.TextContent.Trim() == "Update User").Click();

        table.WaitForAssertion(() => Assert.DoesNotContain("Update User", table.Markup));
        Assert.Contains("Manage Payroll", table.Markup);
        // The expected order puts the saved role after the one Grace already held.
        Assert.Equal([AuthRole.ViewBilling, AuthRole.ManagePayroll], (await new AuthorizationService(http).Get(grace.Id)).Data);
    }
}
