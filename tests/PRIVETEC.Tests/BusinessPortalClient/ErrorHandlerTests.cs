using Bunit;
using MudBlazor;
using MudBlazor.Services;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Client.Helpers.Base;
using PRIVETEC.BusinessPortal.Client.Helpers;
using PRIVETEC.BusinessPortal.Client.Store.SessionStateUseCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Tests.Api;
using Xunit;

namespace PRIVETEC.Tests.BusinessPortalClient;

/// <summary>The client's ErrorHandler: what a failed call shows the user in a snackbar.</summary>
public class ErrorHandlerTests
{
    /// <summary>/statements/{id} of a statement the API does not hold: its answer's message is shown as an error, nothing is selected.</summary>
    [Fact]
    public async Task A_failed_statement_fetch_shows_the_APIs_message_in_an_error_snackbar()
    {
        using var api = new PortalApiFactory();
        await using var screens = new ClientScreens(await api.SignedIn("missing@example.com"), AuthRole.Admin);

        var result = await screens.Service<IGarridexQueryHandler>().GetBillingStatement(Guid.NewGuid());

        Assert.False(result.Succeeded);
        var shown = Assert.Single(screens.Service<ISnackbar>().ShownSnackbars);
        Assert.Equal(Severity.Error, shown.Severity);
        screens.Snackbars.WaitForAssertion(() => Assert.Contains("The billing statement was not found", screens.Snackbars.Markup));
        Assert.Null(screens.Service<Fluxor.IState<SessionState>>().Value.StateModel.BillingData.SelectedBillingStatement);
    }

    /// <summary>
    /// Input errors are listed one a line under the bold message; a success asked to stay quiet
    /// shows nothing.
    /// </summary>
    [Fact]
    public void Input_errors_are_listed_under_the_message_and_a_quiet_success_shows_nothing()
    {
        using var ctx = new BunitContext();
        ctx.Services.AddMudServices();
        var snackbar = ctx.Services.GetRequiredService<ISnackbar>();
        var handler = new ErrorHandler(snackbar);

        handler.ShowResult_Snackbar(new HttpResult<string>("ok"), "Saved", showSuccess: false);
        Assert.Empty(snackbar.ShownSnackbars);

        handler.ShowResult_Snackbar(new HttpResult<string>(new HttpError("The user has errors", [new InputError("Email", "Enter valid email"), new InputError("Phone", "Phone is required")])));

        var shown = Assert.Single(snackbar.ShownSnackbars);
        Assert.Equal(Severity.Error, shown.Severity);
        var snackbars = ctx.Render<MudSnackbarProvider>();
        Assert.Contains("<b>The user has errors</b>", snackbars.Markup);
        Assert.Contains("<b>Email</b>: Enter valid email", snackbars.Markup);
        Assert.Contains("<b>Phone</b>: Phone is required", snackbars.Markup);
    }
}
