/*
 * Declares asynchronous add, update, set-primary and delete operations on a customer's email
 * addresses, each wrapped in HttpResult, with the matching route strings nested in Endpoints.
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Email;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerEmailService
{
    Task<HttpResult<CustomerEmail>> Add( CreateCustomerEmailRequest request );
    Task<HttpResult<CustomerEmail>> Update( UpdateCustomerEmailRequest request );
    /// <summary>
    /// Yields a list of CustomerEmail rather than the single record that Add and Update return.
    /// </summary>
    Task<HttpResult<List<CustomerEmail>>> SetPrimary( SetPrimaryCustomerEmailRequest request );
    Task<HttpResult> Delete( DeleteCustomerEmailRequest request );

    public static class Endpoints
    {
        private const string CONTROLLER = "CustomerEmail";
        public const string ADD = CONTROLLER + "/Add";
        public const string UPDATE = CONTROLLER + "/Update";
        public const string SET_PRIMARY = CONTROLLER + "/SetPrimary";
        public const string DELETE = CONTROLLER + "/Delete";
    }
}
