/*
 * Renders AuthorizationView over two billing roles under a bUnit authorization context. It checks
 * whether the content or the notice shows for a given set of roles, with and without RequiresAll.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.RazorLib.Shared.Auth;
using Xunit;

namespace PRIVETEC.Tests.SharedRazorLib;

public class AuthorizationViewTests
{
    // A page's content behind AuthorizationView, as the billing and payroll pages use it.
    private static IRenderedComponent<AuthorizationView<AuthRole>> Render(BunitContext ctx, bool requiresAll = false) =>
        ctx.Render<AuthorizationView<AuthRole>>(p => p
            .Add(x => x.Roles, new[] { AuthRole.ViewBilling, AuthRole.ManageBilling })
            .Add(x => x.RequiresAll, requiresAll)
            .Add(x => x.AuthorizedContent, (RenderFragment)(b => b.AddContent(0, "statements"))));

    // Ann, signed in; each test gives her its roles.
    private static BunitAuthorizationContext SignedIn(BunitContext ctx)
    {
        // Loose mode answers JavaScript calls no test has set up with default results instead of
        // failing the render. MudBlazor's services are registered for the same component tree.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddMudServices();
        var auth = ctx.AddAuthorization();
        auth.SetAuthorized("ann");
        return auth;
    }

    [Fact]
    public void A_user_holding_one_of_the_roles_sees_the_content_and_one_without_sees_the_notice()
    {
        using var ctx = new BunitContext();
        var auth = SignedIn(ctx);
        // Roles are given by name through nameof, so they follow the AuthRole members passed to
        // Roles; ManageBilling is one of the two listed.
        auth.SetRoles(nameof(AuthRole.ManageBilling));
        Assert.Contains("statements", Render(ctx).Markup);

        // ManagePayroll is not among the listed roles, so the view must fall back to its notice.
        auth.SetRoles(nameof(AuthRole.ManagePayroll));
        var denied = Render(ctx).Markup;
        Assert.DoesNotContain("statements", denied);
        Assert.Contains("You are not authorized to access this area", denied);
    }

    // As PayrollLayout and the onboard page ask for every onboarding role.
    [Fact]
    public void With_RequiresAll_a_user_holding_one_of_the_roles_sees_the_notice_and_one_holding_all_sees_the_content()
    {
        using var ctx = new BunitContext();
        var auth = SignedIn(ctx);
        auth.SetRoles(nameof(AuthRole.ManageBilling));
        var denied = Render(ctx, requiresAll: true).Markup;
        Assert.DoesNotContain("statements", denied);
        Assert.Contains("You are not authorized to access this area", denied);

        // Holding both listed roles meets RequiresAll. Each SetRoles call sets the whole role
        // list, as the earlier denial with only ManageBilling shows, so roles do not carry over.
        auth.SetRoles(nameof(AuthRole.ViewBilling), nameof(AuthRole.ManageBilling));
        Assert.Contains("statements", Render(ctx, requiresAll: true).Markup);
    }
}
