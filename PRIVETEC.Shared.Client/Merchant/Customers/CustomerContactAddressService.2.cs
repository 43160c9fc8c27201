/*
 * Sends customer contact address changes to the server. Add, Update, SetPrimary and Delete each
 * post their request to a single Endpoints path through the PostAsync inherited from ApiService,
 * and the HttpResult comes back untouched. The constructor does nothing but pass the HttpClient to
 * the base class.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerContactAddressService : ApiService, ICustomerContactAddressService
{
    public CustomerContactAddressService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerContactAddress>> Add(CreateCustomerContactAddressRequest request)
    {
        return await PostAsync<CreateCustomerContactAddressRequest, CustomerContactAddress>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerContactAddress>> Update(UpdateCustomerContactAddressRequest request)
    {
        return await PostAsync<UpdateCustomerContactAddressRequest, CustomerContactAddress>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of contact addresses rather than the one that was made primary.
    /// </summary>
    public async Task<HttpResult<List<CustomerContactAddress>>> SetPrimary(SetPrimaryCustomerContactAddressRequest request)
    {
        return await PostAsync<SetPrimaryCustomerContactAddressRequest, List<CustomerContactAddress>>(Endpoints.SET_PRIMARY, request);
    }

    /// <summary>
    /// The non-generic PostAsync yields an untyped HttpResult, so only success or failure is
    /// reported.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactAddressRequest request)
    { 
        return await PostAsync(Endpoints.DELETE, request);
    }
}
