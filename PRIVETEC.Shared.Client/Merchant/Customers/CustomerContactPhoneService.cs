using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Phone;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

/// <summary>
/// Customer Contact Phone service implementation
/// </summary>
public class CustomerContactPhoneService : ApiService, ICustomerContactPhoneService
{
    /// <summary>
    /// Every route sits under "CustomerContactPhone/".
    /// </summary>
    public CustomerContactPhoneService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Adds a customer contact phone
    /// </summary>
    public async Task<HttpResult<CustomerContactPhone>> Add(CreateCustomerContactPhoneRequest request)
    {
        return await PostAsync<CreateCustomerContactPhoneRequest, CustomerContactPhone>("CustomerContactPhone/Add", request);
    }

    /// <summary>
    /// Updates a customer contact phone
    /// </summary>
    public async Task<HttpResult<CustomerContactPhone>> Update(UpdateCustomerContactPhoneRequest request)
    {
        return await PostAsync<UpdateCustomerContactPhoneRequest, CustomerContactPhone>("CustomerContactPhone/Update", request);
    }

    /// <summary>
    /// Sets a contact phone as primary (only one can be primary per contact)
    /// </summary>
    public async Task<HttpResult<List<CustomerContactPhone>>> SetPrimary(SetPrimaryCustomerContactPhoneRequest request)
    {
        // A list comes back because making one phone primary can clear the flag on the others.
        return await PostAsync<SetPrimaryCustomerContactPhoneRequest, List<CustomerContactPhone>>("CustomerContactPhone/SetPrimary", request);
    }

    /// <summary>
    /// Deletes a customer contact phone (can fail if it's the only primary phone)
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactPhoneRequest request)
    {
        // Only an untyped HttpResult is returned, so a refusal shows there.
        return await PostAsync("CustomerContactPhone/Delete", request);
    }
}
