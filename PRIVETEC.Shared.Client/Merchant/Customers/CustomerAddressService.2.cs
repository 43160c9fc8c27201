/*
 * Sends customer address changes to the server. Each method posts its request object to one
 * Endpoints path through the PostAsync inherited from ApiService and returns the HttpResult
 * unchanged, with no checks or retries of its own.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerAddressService : ApiService, ICustomerAddressService
{
    public CustomerAddressService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerAddress>> Add(CreateCustomerAddressRequest request)
    {
        return await PostAsync<CreateCustomerAddressRequest, CustomerAddress>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerAddress>> Update(UpdateCustomerAddressRequest request)
    {
        return await PostAsync<UpdateCustomerAddressRequest, CustomerAddress>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Setting the primary address returns a list of addresses, not a single one.
    /// </summary>
    public async Task<HttpResult<List<CustomerAddress>>> SetPrimary(SetPrimaryCustomerAddressRequest request)
    {
        return await PostAsync<SetPrimaryCustomerAddressRequest, List<CustomerAddress>>(Endpoints.SET_PRIMARY, request);
    }

    /// <summary>
    /// Delete uses the non-generic PostAsync, so it returns an untyped HttpResult with no address
    /// data.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerAddressRequest request)
    { 
        return await PostAsync(Endpoints.DELETE, request);
    }
}
