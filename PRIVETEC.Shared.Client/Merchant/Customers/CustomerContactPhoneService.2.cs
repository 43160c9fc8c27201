/*
 * Sends customer contact phone changes to the server. Add, Update, SetPrimary and Delete each post
 * their request to one Endpoints path through the PostAsync inherited from ApiService, adding no
 * logic, and return the HttpResult as it arrives. The constructor only forwards the HttpClient.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Phone;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerContactPhoneService : ApiService, ICustomerContactPhoneService
{
    public CustomerContactPhoneService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerContactPhone>> Add(CreateCustomerContactPhoneRequest request)
    {
        return await PostAsync<CreateCustomerContactPhoneRequest, CustomerContactPhone>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerContactPhone>> Update(UpdateCustomerContactPhoneRequest request)
    {
        return await PostAsync<UpdateCustomerContactPhoneRequest, CustomerContactPhone>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of contact phones, not just the one that was made primary.
    /// </summary>
    public async Task<HttpResult<List<CustomerContactPhone>>> SetPrimary(SetPrimaryCustomerContactPhoneRequest request)
    {
        return await PostAsync<SetPrimaryCustomerContactPhoneRequest, List<CustomerContactPhone>>(Endpoints.SET_PRIMARY, request);
    }

    /// <summary>
    /// The non-generic PostAsync gives an untyped HttpResult, so Delete reports only success or
    /// failure.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactPhoneRequest request)
    { 
        return await PostAsync(Endpoints.DELETE, request);
    }
}
