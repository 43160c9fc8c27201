using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

/// <summary>
/// Customer Contact Email service implementation
/// </summary>
public class CustomerContactEmailService : ApiService, ICustomerContactEmailService
{
    /// <summary>
    /// Every route sits under "CustomerContactEmail/".
    /// </summary>
    public CustomerContactEmailService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Adds a customer contact email
    /// </summary>
    public async Task<HttpResult<CustomerContactEmail>> Add(CreateCustomerContactEmailRequest request)
    {
        return await PostAsync<CreateCustomerContactEmailRequest, CustomerContactEmail>("CustomerContactEmail/Add", request);
    }

    /// <summary>
    /// Updates a customer contact email
    /// </summary>
    public async Task<HttpResult<CustomerContactEmail>> Update(UpdateCustomerContactEmailRequest request)
    {
        return await PostAsync<UpdateCustomerContactEmailRequest, CustomerContactEmail>("CustomerContactEmail/Update", request);
    }

    /// <summary>
    /// Sets a contact email as primary (only one can be primary per contact)
    /// </summary>
    public async Task<HttpResult<List<CustomerContactEmail>>> SetPrimary(SetPrimaryCustomerContactEmailRequest request)
    {
        // A list comes back because making one email primary can clear the flag on the others.
        return await PostAsync<SetPrimaryCustomerContactEmailRequest, List<CustomerContactEmail>>("CustomerContactEmail/SetPrimary", request);
    }

    /// <summary>
    /// Deletes a customer contact email (can fail if it's the only primary email)
    /// </summary>
    public async Task<HttpResult> Delete(DeleteCustomerContactEmailRequest request)
    {
        // Only an untyped HttpResult is returned, so a refusal shows there.
        return await PostAsync("CustomerContactEmail/Delete", request);
    }
}
