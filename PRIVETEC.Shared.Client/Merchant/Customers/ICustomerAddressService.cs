/*
 * Declares the customer address calls and the relative paths they post to. Each Endpoints constant
 * is "CustomerAddress/" followed by the action, so SET_PRIMARY is "CustomerAddress/SetPrimary".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Address;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerAddressService
{
    Task<HttpResult<CustomerAddress>> Add(CreateCustomerAddressRequest request);
    Task<HttpResult<CustomerAddress>> Update(UpdateCustomerAddressRequest request);
    Task<HttpResult<List<CustomerAddress>>> SetPrimary(SetPrimaryCustomerAddressRequest request);
    /// <summary>
    /// Delete returns an untyped result, while the other three calls return address data.
    /// </summary>
    Task<HttpResult> Delete(DeleteCustomerAddressRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerAddress";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
