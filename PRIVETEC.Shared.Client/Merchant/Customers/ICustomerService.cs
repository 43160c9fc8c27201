/*
 * Declares customer add, get, query and update, with no delete. Each path is "Customer/" followed
 * by the action, so GET is "Customer/Get".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerService
{
    Task<HttpResult<Customer>> Add(CreateCustomerRequest request);
    /// <summary>
    /// Get returns one customer for a singular query request; Query returns a list for the plural
    /// one.
    /// </summary>
    Task<HttpResult<Customer>> Get(QueryCustomerRequest request);
    Task<HttpResult<List<Customer>>> Query(QueryCustomersRequest request);
    Task<HttpResult<Customer>> Update(UpdateCustomerRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "Customer";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string GET = $"{CONTROLLER}/Get";
        public const string QUERY = $"{CONTROLLER}/Query";
        public const string UPDATE = $"{CONTROLLER}/Update";
    }
}
