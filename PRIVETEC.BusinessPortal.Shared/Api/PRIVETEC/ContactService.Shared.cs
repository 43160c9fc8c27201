/*
 * Covers contact records and their primary email, phone and address, with each method making one
 * call through the inherited ApiService helpers. Create, Update and the three UpdatePrimary
 * methods post a body, while Get, GetAll and Delete put a single id in the query. The
 * UpdatePrimary calls share the UpdatePrimaryData request, but each returns the model type of the
 * item it sets.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class ContactService : ApiService, IContactService
{
    public ContactService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<ContactModel>> Create(ContactModel contact) =>
        await PostAsync<ContactModel, ContactModel>("Contact/Create", contact);

    /// <summary>
    /// A null contactPId is interpolated as nothing, which produces "contactPId=" in the query.
    /// </summary>
    public async Task<HttpResult<ContactModel>> Get(Guid? contactPId) =>
        await GetAsync<ContactModel>("Contact/Get", $"contactPId={contactPId}");

    /// <summary>
    /// Lists contacts by customerPId, so the filter is the customer's id rather than a contact's
    /// own id.
    /// </summary>
    public async Task<HttpResult<List<ContactModel>>> GetAll(Guid? customerPId) =>
        await GetAsync<List<ContactModel>>(
            "Contact/GetAll",
            $"customerPId={customerPId}"
        );

    public async Task<HttpResult<ContactModel>> Update(ContactModel contact) =>
        await PostAsync<ContactModel, ContactModel>("Contact/Update", contact);

    public async Task<HttpResult> Delete(Guid? contactPId) =>
        await DeleteAsync("Contact/Delete", $"contactPId={contactPId}");

    public async Task<HttpResult<EmailModel>> UpdatePrimaryEmail(UpdatePrimaryData data) =>
        await PostAsync<UpdatePrimaryData, EmailModel>(
            "Contact/UpdatePrimaryEmail",
            data
        );

    public async Task<HttpResult<PhoneModel>> UpdatePrimaryPhone(UpdatePrimaryData data) =>
        await PostAsync<UpdatePrimaryData, PhoneModel>(
            "Contact/UpdatePrimaryPhone",
            data
        );

    /// <summary>
    /// Uses the same request type as UpdatePrimaryEmail and UpdatePrimaryPhone; only the route and
    /// the AddressModel response type differ.
    /// </summary>
    public async Task<HttpResult<AddressModel>> UpdatePrimaryAddress(
        UpdatePrimaryData data
    ) =>
        await PostAsync<UpdatePrimaryData, AddressModel>(
            "Contact/UpdatePrimaryAddress",
            data
        );
}
