/*
 * Declares the customer phone calls and their relative paths, each "CustomerPhone/" followed by
 * the action, so DELETE is "CustomerPhone/Delete".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Phone;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerPhoneService
{
    Task<HttpResult<CustomerPhone>> Add(CreateCustomerPhoneRequest request);
    Task<HttpResult<CustomerPhone>> Update(UpdateCustomerPhoneRequest request);
    /// <summary>
    /// SetPrimary returns a list of phones, and Delete returns an untyped result.
    /// </summary>
    Task<HttpResult<List<CustomerPhone>>> SetPrimary(SetPrimaryCustomerPhoneRequest request);
    Task<HttpResult> Delete(DeleteCustomerPhoneRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerPhone";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
