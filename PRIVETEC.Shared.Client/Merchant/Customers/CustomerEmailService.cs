/*
 * Sends customer email changes to the server by posting each request through the PostAsync
 * inherited from ApiService. The using static import of ICustomerEmailService puts its nested
 * Endpoints class in scope, so Endpoints.ADD here is "CustomerEmail/Add".
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Email;
using PRIVETEC.Shared.Models;
using static PRIVETEC.Shared.Client.Merchant.Customers.ICustomerEmailService;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerEmailService : ApiService, ICustomerEmailService
{
    public CustomerEmailService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerEmail>> Add(CreateCustomerEmailRequest request)
    {
        return await PostAsync<CreateCustomerEmailRequest, CustomerEmail>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerEmail>> Update(UpdateCustomerEmailRequest request)
    {
        return await PostAsync<UpdateCustomerEmailRequest, CustomerEmail>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of customer emails rather than just the new primary.
    /// </summary>
    public async Task<HttpResult<List<CustomerEmail>>> SetPrimary(SetPrimaryCustomerEmailRequest request)
    {
        return await PostAsync<SetPrimaryCustomerEmailRequest, List<CustomerEmail>>(Endpoints.SET_PRIMARY,
            request);
    }

    /// <summary>
    /// The non-generic PostAsync returns an untyped HttpResult, so only the status comes back.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerEmailRequest request)
    {
        return await PostAsync(Endpoints.DELETE, request);
    }
}
