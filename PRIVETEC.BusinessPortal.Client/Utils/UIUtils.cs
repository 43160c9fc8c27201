/*
 * Formats domain objects as display strings for autocomplete and select inputs, and maps invoice
 * and billing-statement statuses to MudBlazor colours. For a null argument the formatters differ:
 * some return null and others return an empty string, so callers get whichever the chosen method
 * uses. The methods share no state.
 */
using PRIVETEC.BusinessPortal.Client.Utilities;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models.Merchant;
using PRIVETEC.Shared.Utilities;
using MudBlazor;
using static MudBlazor.CategoryTypes;

namespace PRIVETEC.BusinessPortal.Client.Utils
{
    public static class UIUtils
    {
        public static string GetUrlRouteTitle(PRIVETEC.Shared.Client.Navigation.UrlRoute route)
        {
            // A null route or a null Title both give an empty string.
            return route?.Title ?? "";
        }

        public static string GetTerminalName_Autocomplete(MerchantTerminal terminal)
        {
            return terminal?.TerminalName;
        }

        public static string GetStateName_Autocomplete(PRIVETEC.Shared.Enums.USState? state)
        {
            if (!state.HasValue)
            {
                return null;
            }
            // Gives the description followed by the enum name in parentheses. Interpolating the
            // nullable value prints the name of the value it holds.
            return $"{EnumUtils.GetEnumDescription(state.Value)} ({state})";
        }

        public static string GetUserName_Autocomplete(PRIVETEC.Shared.Models.User user)
        {
            if (user == null)
                return null;

            // Null parts become empty text. For example, a null LastName renders as the first
            // name, two spaces, "- " and the email.
            return $"{user.FirstName} {user.LastName} - {user.Email}";
        }

        public static string GetEmployeeName_Autocomplete(CheckEmployee employee)
        {
            if (employee == null)
                return null;

            // String concatenation turns a null FullName or Email into empty text instead of
            // throwing.
            return employee.FullName + " - " + employee.Email;
        }

        public static string GetContractorName_Autocomplete(CheckContractor contractor)
        {
            if (contractor == null)
                return null;

            return contractor.FullName + " - " + contractor.Email;
        }

        public static string GetCustomerName_Autocomplete(CustomerModel customer)
        {
            if (customer == null)
                return null;

            // When PrimaryEmail is null, the ?. yields null, which concatenates as empty and
            // leaves a trailing " - ".
            return customer.Name + " - " + customer.PrimaryEmail?.EmailAddress;
        }

        public static string GetCheckPaydayName_Select(CheckPayday payday)
        {
            // Formats the payday as full weekday, short month, two-digit day and year in the
            // current culture. A null payday gives an empty string.
            return payday?.Payday.ToString("dddd, MMM dd, yyyy") ?? string.Empty;
        }

        public static string GetCheckWorkplaceName_Select(CheckWorkplace workplace)
        {
            return workplace?.Name;
        }

        public static string GetCheckEarningRate_Select(CheckEarningRate earningRate)
        {
            if (earningRate is null)
                return string.Empty;

            // Amount is nullable. When it is null the currency text is empty, so the result ends
            // in " - " with nothing after it.
            return $"({earningRate.Period}) - {earningRate.Amount?.ToString("C")}";
        }

        public static Color InvoiceStatusColor(PRIVETEC.Shared.Enums.InvoiceStatus status)
        {
            // Overdue is the only status that gives Error. Draft and any unlisted value give
            // Default.
            switch (status)
            {
                case PRIVETEC.Shared.Enums.InvoiceStatus.Draft:
                    return Color.Default;
                case PRIVETEC.Shared.Enums.InvoiceStatus.Pending:
                    return Color.Warning;
                case PRIVETEC.Shared.Enums.InvoiceStatus.Paid:
                    return Color.Success;
                case PRIVETEC.Shared.Enums.InvoiceStatus.Overdue:
                    return Color.Error;
                default:
                    return Color.Default;
            }
        }

        public static Color GetColor_BillingStatementStatus(PRIVETEC.Shared.Enums.BillingStatementStatus? status)
        {
            // Null shares Default with Draft through the default branch.
            switch (status)
            {
                case PRIVETEC.Shared.Enums.BillingStatementStatus.Draft:
                    return Color.Default;
                case PRIVETEC.Shared.Enums.BillingStatementStatus.Processing:
                    return Color.Info;
                case PRIVETEC.Shared.Enums.BillingStatementStatus.Finalized:
                    return Color.Success;
                default:
                    return Color.Default;
            }
        }
    }
}
