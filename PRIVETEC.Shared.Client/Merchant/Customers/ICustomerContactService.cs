/*
 * Declares the customer contact calls, the only contact-level set with both Get and Query, and
 * their relative paths. Each path is "CustomerContact/" followed by the action, so QUERY is
 * "CustomerContact/Query".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerContactService
{
    Task<HttpResult<CustomerContact>> Add(CreateCustomerContactRequest request);
    /// <summary>
    /// Get takes a singular query request and returns one contact; Query takes the plural request
    /// and returns a list.
    /// </summary>
    Task<HttpResult<CustomerContact>> Get(QueryCustomerContactRequest request);
    Task<HttpResult<List<CustomerContact>>> Query(QueryCustomerContactsRequest request);
    Task<HttpResult<CustomerContact>> Update(UpdateCustomerContactRequest request);
    Task<HttpResult<List<CustomerContact>>> SetPrimary(SetPrimaryCustomerContactRequest request);
    /// <summary>
    /// Delete returns an untyped result with no contact data.
    /// </summary>
    Task<HttpResult> Delete(DeleteCustomerContactRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerContact";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string GET = $"{CONTROLLER}/Get";
        public const string QUERY = $"{CONTROLLER}/Query";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
