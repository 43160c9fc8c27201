using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

/// <summary>
/// Customer Contact Address service implementation
/// </summary>
public class CustomerContactAddressService : ApiService, ICustomerContactAddressService
{
    /// <summary>
    /// These are addresses of a contact, not of the customer; CustomerAddressService covers those.
    /// </summary>
    public CustomerContactAddressService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Adds a customer contact address
    /// </summary>
    public async Task<HttpResult<CustomerContactAddress>> Add(CreateCustomerContactAddressRequest request)
    {
        return await PostAsync<CreateCustomerContactAddressRequest, CustomerContactAddress>("CustomerContactAddress/Add", request);
    }

    /// <summary>
    /// Updates a customer contact address
    /// </summary>
    public async Task<HttpResult<CustomerContactAddress>> Update(UpdateCustomerContactAddressRequest request)
    {
        return await PostAsync<UpdateCustomerContactAddressRequest, CustomerContactAddress>("CustomerContactAddress/Update", request);
    }

    /// <summary>
    /// Sets a contact address as primary (only one can be primary per contact)
    /// </summary>
    public async Task<HttpResult<List<CustomerContactAddress>>> SetPrimary(SetPrimaryCustomerContactAddressRequest request)
    {
        // The full list comes back because the primary flag can move off another address of the
        // same contact.
        return await PostAsync<SetPrimaryCustomerContactAddressRequest, List<CustomerContactAddress>>("CustomerContactAddress/SetPrimary", request);
    }

    /// <summary>
    /// Deletes a customer contact address (can fail if it's the only primary address)
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactAddressRequest request)
    {
        // Only an untyped HttpResult is returned, so the caller should check it before dropping
        // the address locally.
        return await PostAsync("CustomerContactAddress/Delete", request);
    }
}
