/*
 * Sends customer operations to the server: add, get one, query many and update, with no delete.
 * Each call posts its request through the PostAsync inherited from ApiService to a path from
 * ICustomerService.Endpoints, which the using static import brings into scope.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Models;
using static PRIVETEC.Shared.Client.Merchant.Customers.ICustomerService;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerService : ApiService, ICustomerService
{
    public CustomerService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<Customer>> Add(CreateCustomerRequest request)
    {
        return await PostAsync<CreateCustomerRequest, Customer>(Endpoints.ADD, request);
    }

    /// <summary>
    /// Get and Query are both POSTs. Get returns one Customer for a QueryCustomerRequest, and Query
    /// returns a list for a QueryCustomersRequest.
    /// </summary>
    public async Task<HttpResult<Customer>> Get(QueryCustomerRequest request)
    {
        return await PostAsync<QueryCustomerRequest, Customer>(Endpoints.GET, request);
    }

    public async Task<HttpResult<List<Customer>>> Query(QueryCustomersRequest request)
    {
        return await PostAsync<QueryCustomersRequest, List<Customer>>(Endpoints.QUERY, request);
    }

    public async Task<HttpResult<Customer>> Update(UpdateCustomerRequest request)
    {
        return await PostAsync<UpdateCustomerRequest, Customer>(Endpoints.UPDATE, request);
    }
}
