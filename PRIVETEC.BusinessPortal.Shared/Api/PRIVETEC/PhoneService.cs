/*
 * Creates, updates and deletes phone records, posting the full PhoneModel for writes and sending
 * only the id in the query for Delete.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class PhoneService : ApiService, IPhoneService
{
    public PhoneService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<PhoneModel>> Create(PhoneModel phone) =>
        await PostAsync<PhoneModel, PhoneModel>("Phone/Create", phone);

    public async Task<HttpResult<PhoneModel>> Update(PhoneModel phone) =>
        await PostAsync<PhoneModel, PhoneModel>("Phone/Update", phone);

    /// <summary>
    /// A null phonePId is interpolated as empty, giving "phonePId=" in the query.
    /// </summary>
    public async Task<HttpResult> Delete(Guid? phonePId) =>
        await DeleteAsync("Phone/Delete", $"phonePId={phonePId}");
}
