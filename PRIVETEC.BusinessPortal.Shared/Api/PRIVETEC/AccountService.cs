/*
 * Wraps the server's Account routes as typed async calls, one method per route, each awaiting a
 * GET, POST or DELETE helper inherited from ApiService over the HttpClient passed to the
 * constructor. The first group of methods maps straight onto a route. The second group, serving
 * the email and password interfaces, turns each incoming request into the model an earlier method
 * already sends and then calls that method, so both paths reach the same route. The class declares
 * no fields, so its calls need no set order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Account;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Account calls for the signed-in user and for managing other users. Each call returns an
/// HttpResult, so callers check success rather than catch exceptions.
/// </summary>
public class AccountService : ApiService, IAccountService, IAccountEmailService, IAccountPasswordService
{
    public AccountService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<User>> Create(NewAccount newAccount) =>
        await PostAsync<NewAccount, User>("Account/Create", newAccount);

    /// <summary>
    /// The id goes into the query text by string interpolation, so a null id gives userId= with
    /// nothing after it.
    /// </summary>
    public async Task<HttpResult<User>> Get(string userId) =>
        await GetAsync<User>("Account/Get", $"userId={userId}");

    public async Task<HttpResult<List<User>>> GetAll() =>
        await GetAsync<List<User>>("Account/GetAll");

    public async Task<HttpResult<User>> Update(User user) =>
        await PostAsync<User, User>("Account/Update", user);

    /// <summary>
    /// Uses the same userId query shape as Get, but through the DELETE helper.
    /// </summary>
    public async Task<HttpResult> Delete(string userId) =>
        await DeleteAsync("Account/Delete", $"userId={userId}");

    /// <summary>
    /// Takes no argument and sends no query or body, so nothing in this call names the account the
    /// link is for.
    /// </summary>
    public async Task<HttpResult> SendConfirmEmailLink() =>
        await GetAsync("Account/SendConfirmEmailLink");

    public async Task<HttpResult> ConfirmEmail(EmailConfirmationData confirmationData) =>
        await PostAsync("Account/ConfirmEmail", confirmationData);

    /// <summary>
    /// The route reads SendResetPasswordLink, with its words in a different order from the method
    /// name, so a search by method name will not find it.
    /// </summary>
    public async Task<HttpResult> SendPasswordResetLink(SendPasswordResetLinkData request) =>
        await PostAsync("Account/SendResetPasswordLink", request);

    public async Task<HttpResult> ResetPassword(ResetPasswordData resetPasswordData) =>
        await PostAsync("Account/ResetPassword", resetPasswordData);

    public async Task<HttpResult> UpdatePassword(NewPassword newPassword) =>
        await PostAsync("Account/UpdatePassword", newPassword);

    public async Task<HttpResult> SendUpdateEmailConfirmation(NewEmail newEmail) =>
        await PostAsync("Account/SendUpdateEmailConfirmation", newEmail);

    public async Task<HttpResult> UpdateEmail(NewEmailConfirmation newEmailConfirmation) =>
        await PostAsync("Account/UpdateEmail", newEmailConfirmation);

    // IAccountEmailService and IAccountPasswordService: the same Account routes as above, each
    // request put into the shape its route reads.
    public async Task<HttpResult> ChangeEmailLink(ChangeEmailLinkRequest request) =>
        await SendUpdateEmailConfirmation(new NewEmail { Password = request.Password!, UpdatedEmail = request.Email! });

    /// <summary>
    /// No route above takes a change-email link's PId, so this posts to its own action.
    /// </summary>
    public async Task<HttpResult> ChangeEmailConfirmation(ChangeEmailConfirmationRequest request) =>
        await PostAsync("Account/ChangeEmailConfirmation", request);

    /// <summary>
    /// Id and Token are passed by position into EmailConfirmationData, and the call then goes
    /// through ConfirmEmail to Account/ConfirmEmail.
    /// </summary>
    public async Task<HttpResult> EmailConfirmation(EmailConfirmationRequest request) =>
        await ConfirmEmail(new EmailConfirmationData(request.Id, request.Token));

    /// <summary>
    /// The argument is a NewPassword, so overload resolution picks the other UpdatePassword; this
    /// call delegates to it rather than calling itself. All three password fields are copied
    /// unchanged.
    /// </summary>
    public async Task<HttpResult> UpdatePassword(UpdatePasswordRequest request) =>
        await UpdatePassword(new NewPassword { OldPassword = request.OldPassword, Password = request.Password, ConfirmPassword = request.ConfirmPassword });

    public async Task<HttpResult> PasswordRecoveryLink(PasswordRecoveryLinkRequest request) =>
        await SendPasswordResetLink(new SendPasswordResetLinkData(request.Email));

    /// <summary>
    /// The request's Id is carried over as TokenId; the other fields keep their names.
    /// </summary>
    public async Task<HttpResult> PasswordRecoveryReset(PasswordRecoveryResetRequest request) =>
        await ResetPassword(new ResetPasswordData { TokenId = request.Id, Token = request.Token, Password = request.Password, ConfirmPassword = request.ConfirmPassword });
}
