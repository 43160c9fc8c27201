/*
 * Declares the customer contact phone calls and their relative paths, each "CustomerContactPhone/"
 * followed by the action, so ADD is "CustomerContactPhone/Add".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Phone;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerContactPhoneService
{
    Task<HttpResult<CustomerContactPhone>> Add(CreateCustomerContactPhoneRequest request);
    Task<HttpResult<CustomerContactPhone>> Update(UpdateCustomerContactPhoneRequest request);
    /// <summary>
    /// SetPrimary returns a list of phones, and Delete returns an untyped result with no data.
    /// </summary>
    Task<HttpResult<List<CustomerContactPhone>>> SetPrimary(SetPrimaryCustomerContactPhoneRequest request);
    Task<HttpResult> Delete(DeleteCustomerContactPhoneRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerContactPhone";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
