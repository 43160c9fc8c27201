/*
 * Offers create, read, list, update and delete of merchant applications, each as one call through
 * the inherited ApiService helpers. Writes post the whole MerchantApplication and get one back,
 * while Get and Delete send the id in the query.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Merchant;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class MerchantApplicationService : ApiService, IMerchantApplicationService
{
    public MerchantApplicationService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<MerchantApplication>> Create(
        MerchantApplication merchantApplication
    ) =>
        await PostAsync<MerchantApplication, MerchantApplication>(
            "MerchantApplication/Create",
            merchantApplication
        );

    /// <summary>
    /// The id is a non-nullable Guid, so the query always carries a value in the default hyphenated
    /// form: "merchantApplicationId=" followed by 36 characters.
    /// </summary>
    public async Task<HttpResult<MerchantApplication>> Get(Guid merchantApplicationId) =>
        await GetAsync<MerchantApplication>(
            "MerchantApplication/Get",
            $"merchantApplicationId={merchantApplicationId}"
        );

    /// <summary>
    /// No filter or query is sent, so the list is whatever the GetAll route returns for this
    /// client.
    /// </summary>
    public async Task<HttpResult<List<MerchantApplication>>> GetAll() =>
        await GetAsync<List<MerchantApplication>>("MerchantApplication/GetAll");

    public async Task<HttpResult<MerchantApplication>> Update(
        MerchantApplication merchantApplication
    ) =>
        await PostAsync<MerchantApplication, MerchantApplication>(
            "MerchantApplication/Update",
            merchantApplication
        );

    public async Task<HttpResult> Delete(Guid merchantApplicationId) =>
        await DeleteAsync(
            "MerchantApplication/Delete",
            $"merchantApplicationId={merchantApplicationId}"
        );
}
