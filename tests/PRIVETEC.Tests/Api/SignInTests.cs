/*
 * Drives the client's registration, authentication, account and logged-in-user services over HTTP
 * clients taken from a PortalApiFactory, with a fresh factory for each test. Registered creates an
 * account and puts its access token on that client's default headers. Services built on that
 * client then act as the signed-in user, while a client newly taken from Api() carries no token.
 * The link-based steps read the values the API last sent to an address through LastLink and pass
 * them back to AccountService. Most tests check the outcome by signing in again or by reading the
 * user back.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Security.Claims;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;
using PRIVETEC.BusinessPortal.Shared.Authentication;
using PRIVETEC.BusinessPortal.Shared.Registration;
using PRIVETEC.BusinessPortal.Shared.Services.Users;
using PRIVETEC.Shared.Client.Jwt;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using Xunit;

namespace PRIVETEC.Tests.Api;

/// <summary>
/// Registration, sign-in and the account's jobs through the client's own services (003) against the API stand-in.
/// </summary>
public class SignInTests : IDisposable
{
    /// <summary>
    /// Registration and sign-in share this password. It is long enough and has an uppercase letter,
    /// a digit and a symbol, so only the short-password test trips the password rules.
    /// </summary>
    private const string Password = "Secret#123";
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own factory and
    /// starts with no users.
    /// </summary>
    private readonly PortalApiFactory _api = new();

    public void Dispose() => _api.Dispose();

    private static RegistrationRequest NewRegistration(string email)
    {
        var request = new RegistrationRequest();
        request.User.FirstName = "Ada";
        request.User.LastName = "Lovelace";
        request.User.Email = email;
        request.User.Phone = "555-123-4567";
        request.User.Password = Password;
        request.User.ConfirmPassword = Password;
        request.User.TermsAccepted = true;
        request.Business.LegalName = "Analytical Engines LLC";
        // The business takes the user's email and phone. That is why the sign-in test expects the
        // business's primary email to equal the user's email.
        request.UseUserEmail = true;
        request.UseUserPhone = true;
        request.Business.Address.Street1 = "1 Main St";
        request.Business.Address.City = "Austin";
        request.Business.Address.Zipcode = "78701";
        request.Business.Address.State = USState.TX;
        return request;
    }

    /// <summary>Registers a user and returns a client that carries their access token.</summary>
    private async Task<HttpClient> Registered(string email)
    {
        var http = _api.Api();
        var registered = await new RegistrationService(http).Register(NewRegistration(email));
        Assert.True(registered.Succeeded, registered.Error?.Message);
        // Setting the token on the default headers makes every later request on this client
        // authenticated, including requests from services built on it afterwards.
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", registered.Data.AccessToken);
        return http;
    }

    [Fact]
    public async Task Registration_stores_the_user_and_business_and_the_user_can_sign_in()
    {
        var http = _api.Api();
        var registered = await new RegistrationService(http).Register(NewRegistration("ada@example.com"));
        Assert.True(registered.Succeeded, registered.Error?.Message);

        // The same client signs in without a token header, because Register did not set one here.
        var signedIn = await new AuthenticationService(http).Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = Password });

        Assert.True(signedIn.Succeeded, signedIn.Error?.Message);
        Assert.Equal("Analytical Engines LLC", signedIn.Data.Business.LegalName);
        Assert.Equal("ada@example.com", signedIn.Data.Business.PrimaryEmail.EmailAddress);
        // A matching BusinessUser id shows that sign-in returns the registered user rather than
        // creating another.
        Assert.Equal(registered.Data.BusinessUser.Id, signedIn.Data.BusinessUser.Id);
        // The registering user is expected to hold the Admin role claim, and the token must carry
        // an exp claim for expiry checks.
        var claims = JwtParser.ParseClaimsFromJwt(signedIn.Data.AccessToken).ToList();
        Assert.Contains(claims, c => c.Type == ClaimTypes.Role && c.Value == nameof(AuthRole.Admin));
        Assert.Contains(claims, c => c.Type == "exp");
    }

    [Fact]
    public async Task A_wrong_password_is_refused_with_the_message_the_page_shows()
    {
        await Registered("ada@example.com");

        // A fresh client is used, so the refusal comes from the wrong password and not from any
        // header.
        var signedIn = await new AuthenticationService(_api.Api()).Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = "Wrong#1234" });

        Assert.False(signedIn.Succeeded);
        Assert.Equal(HttpStatusCode.BadRequest, signedIn.StatusCode);
        Assert.Equal("The email or password is incorrect", signedIn.Error.Message);
    }

    [Fact]
    public async Task A_registration_with_a_short_password_is_refused_with_the_shared_rule()
    {
        var request = NewRegistration("ada@example.com");
        // "Ab#1" has an uppercase letter, a digit and a symbol but only four characters. Setting
        // both fields to it keeps a mismatch error out of the result.
        request.User.Password = request.User.ConfirmPassword = "Ab#1";

        var registered = await new RegistrationService(_api.Api()).Register(request);

        Assert.False(registered.Succeeded);
        Assert.Contains(registered.Error.InputErrors, e => e.Message == PRIVETEC.Shared.Account.PasswordValidator.PASSWORD_LENGTH_SUCEEDED);
    }

    [Fact]
    public async Task The_confirmation_link_confirms_the_account_and_a_wrong_one_is_refused()
    {
        await Registered("ada@example.com");
        // The link's tokenId and token come from the confirmation message that registration sent
        // to this address.
        var link = _api.LastLink("ada@example.com");
        var accounts = new AccountService(_api.Api());

        // The wrong token is tried first. If the right one went first, a later refusal could come
        // from the token already being used, not from the mismatch.
        var wrong = await accounts.ConfirmEmail(new EmailConfirmationData(link["tokenId"], "not-the-token"));
        var right = await accounts.ConfirmEmail(new EmailConfirmationData(link["tokenId"], link["token"]));

        Assert.False(wrong.Succeeded);
        Assert.True(right.Succeeded, right.Error?.Message);
    }

    [Fact]
    public async Task A_password_reset_link_sets_the_new_password()
    {
        await Registered("ada@example.com");
        var accounts = new AccountService(_api.Api());

        var sent = await accounts.SendPasswordResetLink(new SendPasswordResetLinkData("ada@example.com"));
        // Reading the link after the send picks up the reset link rather than the confirmation
        // sent at registration.
        var link = _api.LastLink("ada@example.com");
        var reset = await accounts.ResetPassword(new ResetPasswordData { TokenId = link["tokenId"], Token = link["token"], Password = "Newer#4567", ConfirmPassword = "Newer#4567" });

        Assert.True(sent.Succeeded && reset.Succeeded, reset.Error?.Message);
        var signIn = new AuthenticationService(_api.Api());
        Assert.True((await signIn.Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = "Newer#4567" })).Succeeded);
        // Sign-in with the original password must now fail, which proves the reset replaced it and
        // did not add a second password.
        Assert.False((await signIn.Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = Password })).Succeeded);
    }

    [Fact]
    public async Task An_email_change_takes_effect_through_the_link_sent_to_the_new_address()
    {
        var http = await Registered("ada@example.com");
        var accounts = new AccountService(http);

        // Both the signed-in client and the current password are supplied. The confirmation goes
        // to the new address, which is where the link is read from below.
        var sent = await accounts.SendUpdateEmailConfirmation(new NewEmail { Password = Password, UpdatedEmail = "countess@example.com" });
        var link = _api.LastLink("countess@example.com");
        // The email is taken from the link itself, so the update applies to the address the link
        // was issued for.
        var updated = await accounts.UpdateEmail(new NewEmailConfirmation { TokenId = link["tokenId"], Token = link["token"], Email = link["email"], Password = Password });

        Assert.True(sent.Succeeded && updated.Succeeded, updated.Error?.Message);
        var signedIn = await new AuthenticationService(_api.Api()).Authenticate(new AuthenticationRequest { Email = "countess@example.com", Password = Password });
        Assert.True(signedIn.Succeeded);
    }

    [Fact]
    public async Task Changing_the_password_retires_the_old_one()
    {
        var http = await Registered("ada@example.com");

        var changed = await new AccountService(http).UpdatePassword(new NewPassword { OldPassword = Password, Password = "Newer#4567", ConfirmPassword = "Newer#4567" });

        Assert.True(changed.Succeeded, changed.Error?.Message);
        var signIn = new AuthenticationService(_api.Api());
        // The old password is refused and the new one accepted, using a client with no token.
        Assert.False((await signIn.Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = Password })).Succeeded);
        Assert.True((await signIn.Authenticate(new AuthenticationRequest { Email = "ada@example.com", Password = "Newer#4567" })).Succeeded);
    }

    [Fact]
    public async Task Updated_account_info_is_what_the_logged_in_user_reads_back()
    {
        var http = await Registered("ada@example.com");
        var me = (await new LoggedInUserService(http).Get()).Data;
        me.FirstName = "Augusta";

        // The edited first name goes back wrapped in a User built from the data read from the API.
        var updated = await new AccountService(http).Update(new User(me));
        // A new read through the API shows the stored value, not the object edited in memory.
        var readBack = await new LoggedInUserService(http).Get();

        Assert.True(updated.Succeeded, updated.Error?.Message);
        Assert.Equal("Augusta", readBack.Data.FirstName);
    }

    [Fact]
    public async Task Without_a_token_the_account_routes_answer_unauthorized()
    {
        // A client from Api() carries no Authorization header.
        var result = await new LoggedInUserService(_api.Api()).Get();

        Assert.False(result.Succeeded);
        Assert.Equal(HttpStatusCode.Unauthorized, result.StatusCode);
    }
}
