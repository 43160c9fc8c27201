/*
 * Declares the customer contact address calls and their relative paths. Each path is
 * "CustomerContactAddress/" followed by the action, so DELETE is "CustomerContactAddress/Delete".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Contact.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerContactAddressService
{
    Task<HttpResult<CustomerContactAddress>> Add(CreateCustomerContactAddressRequest request);
    Task<HttpResult<CustomerContactAddress>> Update(UpdateCustomerContactAddressRequest request);
    /// <summary>
    /// SetPrimary returns a list of addresses, and Delete returns an untyped result with no data.
    /// </summary>
    Task<HttpResult<List<CustomerContactAddress>>> SetPrimary(SetPrimaryCustomerContactAddressRequest request);
    Task<HttpResult> Delete(DeleteCustomerContactAddressRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerContactAddress";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
