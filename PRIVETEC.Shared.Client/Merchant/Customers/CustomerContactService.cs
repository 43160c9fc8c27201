using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

/// <summary>
/// Customer Contact service implementation
/// </summary>
public class CustomerContactService : ApiService, ICustomerContactService
{
    /// <summary>
    /// Addresses, emails and phones of a contact are handled by their own services, not here.
    /// </summary>
    public CustomerContactService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Adds a customer contact
    /// </summary>
    public async Task<HttpResult<CustomerContact>> Add(CreateCustomerContactRequest request)
    {
        return await PostAsync<CreateCustomerContactRequest, CustomerContact>("CustomerContact/Add", request);
    }

    /// <summary>
    /// Gets a customer contact
    /// </summary>
    public async Task<HttpResult<CustomerContact>> Get(QueryCustomerContactRequest request)
    {
        // Get posts a request body rather than putting the id in the query string.
        return await PostAsync<QueryCustomerContactRequest, CustomerContact>("CustomerContact/Get", request);
    }

    /// <summary>
    /// Queries a list of customer contacts
    /// </summary>
    public async Task<HttpResult<List<CustomerContact>>> Query(QueryCustomerContactsRequest request)
    {
        return await PostAsync<QueryCustomerContactsRequest, List<CustomerContact>>("CustomerContact/Query", request);
    }

    /// <summary>
    /// Updates a customer contact
    /// </summary>
    public async Task<HttpResult<CustomerContact>> Update(UpdateCustomerContactRequest request)
    {
        return await PostAsync<UpdateCustomerContactRequest, CustomerContact>("CustomerContact/Update", request);
    }

    /// <summary>
    /// Sets a contact as primary (only one can be primary per customer)
    /// </summary>
    public async Task<HttpResult<List<CustomerContact>>> SetPrimary(SetPrimaryCustomerContactRequest request)
    {
        // The whole contact list comes back because the primary flag may move off another contact
        // of the customer.
        return await PostAsync<SetPrimaryCustomerContactRequest, List<CustomerContact>>("CustomerContact/SetPrimary", request);
    }

    /// <summary>
    /// Deletes a customer contact (can fail if it's the only primary contact)
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactRequest request)
    {
        // Only an untyped HttpResult is returned; the caller should check it before removing the
        // contact locally.
        return await PostAsync("CustomerContact/Delete", request);
    }
}
