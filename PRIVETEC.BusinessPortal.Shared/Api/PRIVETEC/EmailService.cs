/*
 * Creates, updates and deletes email records over HTTP through the inherited ApiService helpers,
 * posting the full EmailModel for writes and returning the server's copy.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class EmailService : ApiService, IEmailService
{
    public EmailService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<EmailModel>> Create(EmailModel email) =>
        await PostAsync<EmailModel, EmailModel>("Email/Create", email);

    public async Task<HttpResult<EmailModel>> Update(EmailModel email) =>
        await PostAsync<EmailModel, EmailModel>("Email/Update", email);

    /// <summary>
    /// Only the id goes in the query, and a null emailPId yields "emailPId=" with no value.
    /// </summary>
    public async Task<HttpResult> Delete(Guid? emailPId) =>
        await DeleteAsync("Email/Delete", $"emailPId={emailPId}");
}
