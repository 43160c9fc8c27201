/*
 * Sends customer phone changes to the server by posting each request through the PostAsync
 * inherited from ApiService. The using static import of ICustomerPhoneService brings its nested
 * Endpoints into scope, so Endpoints.UPDATE resolves to "CustomerPhone/Update".
 */
using PRIVETEC.Shared.Client.Merchant;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Phone;
using PRIVETEC.Shared.Models;
using static PRIVETEC.Shared.Client.Merchant.Customers.ICustomerPhoneService;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public class CustomerPhoneService : ApiService, ICustomerPhoneService
{
    public CustomerPhoneService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<CustomerPhone>> Add(CreateCustomerPhoneRequest request)
    {
        return await PostAsync<CreateCustomerPhoneRequest, CustomerPhone>(Endpoints.ADD, request);
    }

    public async Task<HttpResult<CustomerPhone>> Update(UpdateCustomerPhoneRequest request)
    {
        return await PostAsync<UpdateCustomerPhoneRequest, CustomerPhone>(Endpoints.UPDATE, request);
    }

    /// <summary>
    /// Returns a list of customer phones rather than only the one made primary.
    /// </summary>
    public async Task<HttpResult<List<CustomerPhone>>> SetPrimary(SetPrimaryCustomerPhoneRequest request)
    {
        return await PostAsync<SetPrimaryCustomerPhoneRequest, List<CustomerPhone>>(Endpoints.SET_PRIMARY,
            request);
    }

    /// <summary>
    /// The non-generic PostAsync yields an untyped HttpResult with no phone data.
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerPhoneRequest request)
    {
        return await PostAsync(Endpoints.DELETE, request);
    }
}
