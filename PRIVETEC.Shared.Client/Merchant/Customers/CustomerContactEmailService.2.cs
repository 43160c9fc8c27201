/*
 * Sends customer contact email changes to the server. Each of the four methods hands its request
 * and one Endpoints path to the PostAsync inherited from ApiService and returns the resulting
 * HttpResult exactly as received. The injected HttpClient is only forwarded to the base class.
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerContactEmailService : ApiService, ICustomerContactEmailService
{
    public CustomerContactEmailService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerContactEmail>> Add(CreateCustomerContactEmailRequest request)
    {
        return await PostAsync<CreateCustomerContactEmailRequest, CustomerContactEmail>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerContactEmail>> Update(UpdateCustomerContactEmailRequest request)
    {
        return await PostAsync<UpdateCustomerContactEmailRequest, CustomerContactEmail>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of contact emails after the primary changes, not a single entry.
    /// </summary>
    public async Task<HttpResult<List<CustomerContactEmail>>> SetPrimary(SetPrimaryCustomerContactEmailRequest request)
    {
        return await PostAsync<SetPrimaryCustomerContactEmailRequest, List<CustomerContactEmail>>(Endpoints.SET_PRIMARY, request);
    }

    /// <summary>
    /// The untyped PostAsync overload means Delete brings back no email data, only the result
    /// status.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactEmailRequest request)
    { 
        return await PostAsync(Endpoints.DELETE, request);
    }
}
