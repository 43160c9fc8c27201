/*
 * Sends customer contact operations to the server: add, get one, query many, update, set primary
 * and delete. Each method posts its request object to one Endpoints path through the PostAsync
 * inherited from ApiService and returns the HttpResult unchanged. The HttpClient goes straight to
 * the base class.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerContactService : ApiService, ICustomerContactService
{
    public CustomerContactService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerContact>> Add(CreateCustomerContactRequest request)
    {
        return await PostAsync<CreateCustomerContactRequest, CustomerContact>(Endpoints.ADD, request);
    }

    /// <summary>
    /// Reads go through POST too: Get sends a QueryCustomerContactRequest and expects one contact,
    /// while Query sends a QueryCustomerContactsRequest and expects a list.
    /// </summary>
    public async Task<HttpResult<CustomerContact>> Get(QueryCustomerContactRequest request)
    {
        return await PostAsync<QueryCustomerContactRequest, CustomerContact>(Endpoints.GET, request);
    }

    public async Task<HttpResult<List<CustomerContact>>> Query(QueryCustomerContactsRequest request)
    {
        return await PostAsync<QueryCustomerContactsRequest, List<CustomerContact>>(Endpoints.QUERY, request);
    }

    public async Task<HttpResult<CustomerContact>> Update(UpdateCustomerContactRequest request)
    {
        return await PostAsync<UpdateCustomerContactRequest, CustomerContact>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of contacts after the primary changes, not a single contact.
    /// </summary>
    public async Task<HttpResult<List<CustomerContact>>> SetPrimary(SetPrimaryCustomerContactRequest request)
    {
        return await PostAsync<SetPrimaryCustomerContactRequest, List<CustomerContact>>(Endpoints.SET_PRIMARY,
        request);
    }

    /// <summary>
    /// The untyped PostAsync overload means no contact data comes back from Delete.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactRequest request)
    { 
        return await PostAsync(Endpoints.DELETE, request);
    }
}
