/*
 * Declares the customer email calls and their relative paths, each "CustomerEmail/" followed by
 * the action, so SET_PRIMARY is "CustomerEmail/SetPrimary".
 */
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Merchant.Customers.Email;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Customers;

public interface ICustomerEmailService
{
    Task<HttpResult<CustomerEmail>> Add(CreateCustomerEmailRequest request);
    Task<HttpResult<CustomerEmail>> Update(UpdateCustomerEmailRequest request);
    /// <summary>
    /// SetPrimary returns a list of emails, and Delete returns an untyped result.
    /// </summary>
    Task<HttpResult<List<CustomerEmail>>> SetPrimary(SetPrimaryCustomerEmailRequest request);
    Task<HttpResult> Delete(DeleteCustomerEmailRequest request);

    public static class Endpoints
    {
        const string CONTROLLER = "CustomerEmail";

        public const string ADD = $"{CONTROLLER}/Add";
        public const string UPDATE = $"{CONTROLLER}/Update";
        public const string SET_PRIMARY = $"{CONTROLLER}/SetPrimary";
        public const string DELETE = $"{CONTROLLER}/Delete";
    }
}
