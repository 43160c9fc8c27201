/*
 * Declares the customer contact email calls and their relative paths, each "CustomerContactEmail/"
 * followed by the action, so UPDATE is "CustomerContactEmail/Update".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Email;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerContactEmailService
{
    Task<HttpResult<CustomerContactEmail>> Add(CreateCustomerContactEmailRequest request);
    Task<HttpResult<CustomerContactEmail>> Update(UpdateCustomerContactEmailRequest request);
    /// <summary>
    /// SetPrimary returns a list of emails, and Delete returns an untyped result with no data.
    /// </summary>
    Task<HttpResult<List<CustomerContactEmail>>> SetPrimary(SetPrimaryCustomerContactEmailRequest request);
    Task<HttpResult> Delete(DeleteCustomerContactEmailRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerContactEmail";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
