/*
 * Declares the same four asynchronous operations for customer phone numbers, each taking its own
 * request type and returning an HttpResult, plus route strings in Endpoints.
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Phone;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerPhoneService
{
    Task<HttpResult<CustomerPhone>> Add( CreateCustomerPhoneRequest request );
    Task<HttpResult<CustomerPhone>> Update( UpdateCustomerPhoneRequest request );
    Task<HttpResult<List<CustomerPhone>>> SetPrimary( SetPrimaryCustomerPhoneRequest request );
    Task<HttpResult> Delete( DeleteCustomerPhoneRequest request );

    public static class Endpoints
    {
        /// <summary>
        /// Each const below is prefixed with this value, so ADD is "CustomerPhone/Add", fixed at
        /// compile time.
        /// </summary>
        private const string CONTROLLER = "CustomerPhone";
        public const string ADD = CONTROLLER + "/Add";
        public const string UPDATE = CONTROLLER + "/Update";
        public const string SET_PRIMARY = CONTROLLER + "/SetPrimary";
        public const string DELETE = CONTROLLER + "/Delete";
    }
}
