/*
 * Wraps the server's address endpoints as typed calls, each forwarding to the inherited ApiService
 * helpers with a relative route and returning the HttpResult they produce. Create and Update post
 * the whole AddressModel and get one back, while Delete sends only an id in the query.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class AddressService : ApiService, IAddressService
{
    public AddressService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<AddressModel>> Create(AddressModel address) =>
        await PostAsync<AddressModel, AddressModel>("Address/Create", address);

    public async Task<HttpResult<AddressModel>> Update(AddressModel address) =>
        await PostAsync<AddressModel, AddressModel>("Address/Update", address);

    /// <summary>
    /// A null addressPId interpolates as an empty value, so the query becomes "addressPId=" rather
    /// than being left out.
    /// </summary>
    public async Task<HttpResult> Delete(Guid? addressPId) =>
        await DeleteAsync("Address/Delete", $"addressPId={addressPId}");
}
