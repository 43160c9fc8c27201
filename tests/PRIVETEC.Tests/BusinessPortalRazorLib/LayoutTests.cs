/*
 * Renders the portal's payroll and merchant-terminal layouts under bunit and checks whether each
 * layout shows its body, navigates elsewhere, or shows a picker instead. SignedIn builds the whole
 * context: the session token read, bunit authorization with the onboarding roles, the portal and
 * shared services, a Fluxor store that is initialized before use, and the logged-in user already
 * in the store. Each test then writes business, company or terminal state straight into the store
 * before rendering, so the layout reads that state when it starts. Both tests render twice in one
 * context and reset shared state between the renders.
 */
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using System.Text.Json;
using PRIVETEC.BusinessPortal.RazorLib.Layouts;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Payroll.Company;
using PRIVETEC.BusinessPortal.Shared.Services.Users;
using PRIVETEC.Shared.Client;
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Payroll.Company;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Selectors;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib;
using PRIVETEC.Shared.RazorLib.Components;
using PRIVETEC.Shared.Users;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalRazorLib;

/// <summary>
/// Every /payroll page sits in PayrollLayout and every /merchant page in MerchantLayout or
/// MerchantTerminalLayout; each holds the page back until the business is ready for it.
/// </summary>
public class LayoutTests
{
    /// <summary>
    /// Shared by every test in the class; each SignedIn call registers a new owner under a fresh
    /// Guid address, so tests never share a user.
    /// </summary>
    private static readonly PortalApiFactory Api = new();

    // A signed-in user holding every onboarding role: the session holds a newly registered owner's
    // token (the stand-in gives an owner every role), which the portal's provider reads the user's
    // roles from. Their token has not reached its refresh time, so the layout's start goes straight
    // to the business and the user already in the store.
    private static BunitContext SignedIn()
    {
        var ctx = new BunitContext();
        // Loose mode answers JS calls that were not set up with default results instead of
        // throwing, so only the token read needs a setup.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        // SignedIn is synchronous, so the async sign-in is blocked on; GetAwaiter().GetResult()
        // rethrows the original exception rather than an AggregateException.
        var owner = Api.SignedIn($"{Guid.NewGuid():N}@example.com").GetAwaiter().GetResult();
        // The owner client must carry an Authorization header here; its token is returned
        // JSON-encoded, as a quoted string, when the session key is read.
        ctx.JSInterop.Setup<string?>("sessionStorage.getItem", "accessToken").SetResult(JsonSerializer.Serialize(owner.DefaultRequestHeaders.Authorization!.Parameter));
        var auth = ctx.AddAuthorization();
        // bunit's authorization decides what AuthorizeView and role checks in the layout see,
        // independently of the token the portal's provider reads.
        auth.SetAuthorized("ann");
        auth.SetRoles(nameof(AuthRole.OnboardCompany), nameof(AuthRole.ManageCompany), nameof(AuthRole.ManageEmployees),
            nameof(AuthRole.ManageContractors), nameof(AuthRole.ManageBenefits), nameof(AuthRole.ManageDeductions));

        var services = ctx.Services;
        // An empty configuration, so services that take IConfiguration resolve with no keys set.
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
        // The terminal picker queries the API: the stand-in, run in-process.
        services.AddSingleton(Api.Api());
        // LayoutBase asks the portal's own provider whether the token needs a refresh.
        services.AddScoped<AuthenticationStateProvider, CustomAuthenticationStateProvider>();
        services.AddScoped<AuthenticationHandler>();
        services.AddScoped<AuthenticationService>();
        services.AddTransient<IBusinessService, BusinessService>();
        services.AddTransient<ILoggedInUserService, LoggedInUserService>();
        services.AddTransient<ICompanyService, CompanyService>();
        services.InjectSharedRazorLibServices();
        services.InjectSharedClientServices();
        services.InjectSharedStoreServices();
        // Scanning the shared client store assembly registers the feature states the tests write,
        // such as BusinessState, CompanyState and the merchant states.
        services.AddFluxor(o => o.ScanAssemblies(typeof(ISharedClientStoreMarker).Assembly));
        // The store has to be initialized after every registration and before any IState value is
        // read or written below.
        ctx.Services.GetRequiredService<IStore>().InitializeAsync().GetAwaiter().GetResult();
        // The menus of the layout's app bar open in popovers, which the app's root provides.
        ctx.Render<MudPopoverProvider>();
        // The user is set on the state object in place, with no action dispatched, so it is
        // present before any layout renders and reads it.
        ctx.Services.GetRequiredService<IState<LoggedInUserState>>().Value.LoggedInUser = new LoggedInUser("1", "Ann", "Lee", "ann@example.com", "5550100");
        return ctx;
    }

    /// <summary>
    /// A marker body: a test finds "the page" in the markup only if the layout let its body render.
    /// </summary>
    private static RenderFragment Page => b => b.AddContent(0, "the page");

    /// <summary>
    /// Payroll is activated and the company's implementation is Completed, so only the onboarding
    /// step differs between the two renders.
    /// </summary>
    private static IRenderedComponent<PayrollLayout> RenderFor(BunitContext ctx, CheckOnboardingStep step)
    {
        ctx.Services.GetRequiredService<IState<BusinessState>>().Value.SelectedBusiness =
            new BusinessModel { PayrollActivated = true, CheckCompanyId = "com_1", CheckOnboardingStep = step };
        ctx.Services.GetRequiredService<IState<CompanyState>>().Value.Company =
            new CheckCompany { Implementation = new CheckCompany.CheckImplementation { Status = CheckImplementationStatus.Completed } };
        return ctx.Render<PayrollLayout>(p => p.Add(x => x.Body, Page));
    }

    [Fact]
    public async Task Sends_an_onboarding_user_to_onboarding_until_the_business_has_completed_it()
    {
        await using var ctx = SignedIn();
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();

        // Employees is an unfinished step, so the layout navigates away; WaitForAssertion retries
        // until that async redirect has happened.
        var unfinished = RenderFor(ctx, CheckOnboardingStep.Employees);
        unfinished.WaitForAssertion(() => Assert.EndsWith("/payroll/onboard", navigation.Uri));

        // The same NavigationManager serves both renders, so the URI is moved off the onboarding
        // page before the finished business is rendered.
        navigation.NavigateTo("/payroll");
        var finished = RenderFor(ctx, CheckOnboardingStep.Completed);
        finished.WaitForAssertion(() => Assert.Contains("the page", finished.Markup));
    }

    [Fact]
    public async Task Picks_the_only_terminal_itself_and_asks_for_one_when_there_are_several()
    {
        await using var ctx = SignedIn();
        // An empty Merchants list rather than null, with only the terminals list varying between
        // the two renders.
        ctx.Services.GetRequiredService<IState<BusinessState>>().Value.SelectedBusiness = new BusinessModel { MerchantActivated = true };
        ctx.Services.GetRequiredService<IState<MerchantState>>().Value.Merchants = new();
        var terminals = ctx.Services.GetRequiredService<IState<MerchantTerminalState>>();
        var only = new MerchantTerminal { PublicId = Guid.NewGuid(), TerminalName = "Front desk" };

        terminals.Value.MerchantTerminals = new() { only };
        var single = ctx.Render<MerchantTerminalLayout>(p => p.Add(x => x.Body, Page));
        single.WaitForAssertion(() => Assert.Contains("the page", single.Markup));
        // Assert.Same proves the layout selected the very instance in the list, not a copy.
        Assert.Same(only, terminals.Value.SelectedMerchantTerminal);

        // Clears the selection left by the first render, so the second layout starts with no
        // terminal chosen.
        ctx.Services.GetRequiredService<TerminalSelector>().Select(null);
        terminals.Value.MerchantTerminals = new() { only, new MerchantTerminal { PublicId = Guid.NewGuid() } };
        var several = ctx.Render<MerchantTerminalLayout>(p => p.Add(x => x.Body, Page));
        // With two terminals the layout renders TerminalSelectPage, and the body stays hidden.
        several.WaitForAssertion(() => several.FindComponent<TerminalSelectPage>());
        Assert.DoesNotContain("the page", several.Markup);
    }
}
