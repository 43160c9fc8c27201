/*
 * Declares asynchronous operations to add, fetch one, query many and update customers, each
 * returning an HttpResult, with route strings built in Endpoints.
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerService
{
    Task<HttpResult<Customer>> Add( CreateCustomerRequest request );
    /// <summary>
    /// Get takes the singular QueryCustomerRequest and yields one Customer, while Query takes the
    /// plural request and yields a list.
    /// </summary>
    Task<HttpResult<Customer>> Get( QueryCustomerRequest request );
    Task<HttpResult<List<Customer>>> Query( QueryCustomersRequest request );
    Task<HttpResult<Customer>> Update( UpdateCustomerRequest request );

    public static class Endpoints
    {
        private const string CONTROLLER = "Customer";
        public const string ADD = CONTROLLER + "/Add";
        public const string GET = CONTROLLER + "/Get";
        public const string QUERY = CONTROLLER + "/Query";
        public const string UPDATE = CONTROLLER + "/Update";
    }
}
