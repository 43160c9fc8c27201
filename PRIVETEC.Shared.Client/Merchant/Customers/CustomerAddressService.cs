using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

/// <summary>
/// Customer Address service implementation
/// </summary>
public class CustomerAddressService : ApiService, ICustomerAddressService
{
    /// <summary>
    /// Every route here sits under "CustomerAddress/", separate from the contact address routes.
    /// </summary>
    public CustomerAddressService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Adds a customer address
    /// </summary>
    public async Task<HttpResult<CustomerAddress>> Add(CreateCustomerAddressRequest request)
    {
        return await PostAsync<CreateCustomerAddressRequest, CustomerAddress>("CustomerAddress/Add", request);
    }

    /// <summary>
    /// Updates a customer address
    /// </summary>
    public async Task<HttpResult<CustomerAddress>> Update(UpdateCustomerAddressRequest request)
    {
        return await PostAsync<UpdateCustomerAddressRequest, CustomerAddress>("CustomerAddress/Update", request);
    }

    /// <summary>
    /// Sets a customer address as primary (only one can be primary per customer)
    /// </summary>
    public async Task<HttpResult<List<CustomerAddress>>> SetPrimary(SetPrimaryCustomerAddressRequest request)
    {
        // SetPrimary returns the whole address list, since setting one primary can change the flag
        // on the others.
        return await PostAsync<SetPrimaryCustomerAddressRequest, List<CustomerAddress>>("CustomerAddress/SetPrimary", request);
    }

    /// <summary>
    /// Deletes a customer address (can fail if it's the only primary address)
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerAddressRequest request)
    {
        // The untyped result carries no address back; a failure shows only in the HttpResult.
        return await PostAsync("CustomerAddress/Delete", request);
    }
}
