/*
 * Filters lists shown in the portal by a case-insensitive invariant-culture substring match
 * against titles, names, emails, address parts or state names, depending on the item type. Matches
 * keep their input order, except workplaces, which are sorted by name. A null, empty or whitespace
 * search returns the input unchanged, except route search, which returns nothing, and state
 * search, which returns every state.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.DTOs.Check.Employee;
using PRIVETEC.Shared.DTOs.Check.Contractor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models.Merchant;
using System.Collections;
using PRIVETEC.Shared.Utilities;
using PRIVETEC.Shared.DTOs.Check.Company;

namespace PRIVETEC.BusinessPortal.Client.Utils;

/// <summary>
/// Utilities for searching documents by string
/// </summary>
public static class SearchUtils
{
    /// <summary>
    /// Declared async without awaiting anything, so it completes synchronously; it rebuilds the
    /// full route list from RouteUtils.GetAllRoutes and scans every title on each call.
    /// </summary>
    public static async Task<IEnumerable<UrlRoute>> Search_UrlRoutes(string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return new List<UrlRoute>();

        var suggestedRoutes = new List<UrlRoute>();
        foreach (UrlRoute route in RouteUtils.GetAllRoutes())
        {
            if(route.Title.Contains(searchString, StringComparison.InvariantCultureIgnoreCase))
            {
                suggestedRoutes.Add(route);
            }
        }

        return suggestedRoutes;
    }

    /// <summary>
    /// A non-blank search keeps only virtual terminals whose name matches, yet a blank search
    /// returns every terminal, virtual or not.
    /// </summary>
    public static IEnumerable<MerchantTerminal> Search_Terminals(
        IEnumerable<MerchantTerminal> terminals, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return terminals;

        var results = new List<MerchantTerminal>();
        foreach (var terminal in terminals)
        {
            var firstTest = terminal.TerminalName.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var secondTest = terminal.Type == TerminalType.Virtual;
            if (firstTest && secondTest)
            {
                results.Add(terminal);
            }
        }

        return results;
    }

    public static IEnumerable<User> SearchUsers(List<User> users, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return users;

        var results = new List<User>();
        foreach (var user in users)
        {

            // First and last name are joined with one space, so "ann l" matches Ann Lee even
            // though neither part alone contains it.
            var fullName = (user.FirstName + " " + user.LastName).Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var email = user.Email.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            if (fullName || email)
            {
                results.Add(user);
            }
        }

        return results;
    }

    /// <summary>
    /// Uses the same full-name-or-email test as SearchUsers; SearchContractors repeats it for
    /// contractors.
    /// </summary>
    public static IEnumerable<CheckEmployee> SearchEmployees(List<CheckEmployee> employees, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return employees;

        var results = new List<CheckEmployee>();
        foreach (var employee in employees)
        {

            var fullName = (employee.FirstName + " " + employee.LastName).Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var email = employee.Email.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            if (fullName || email)
            {
                results.Add(employee);
            }
        }

        return results;
    }

    public static IEnumerable<CheckContractor> SearchContractors(List<CheckContractor> contractors, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return contractors;

        var results = new List<CheckContractor>();
        foreach (var contractor in contractors)
        {

            var fullName = (contractor.FirstName + " " + contractor.LastName).Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var email = contractor.Email.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            if (fullName || email)
            {
                results.Add(contractor);
            }
        }

        return results;
    }

    public static IEnumerable<CustomerModel> SearchCustomers(List<CustomerModel> customers, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return customers;

        var results = new List<CustomerModel>();
        foreach (var customer in customers)
        {

            // A customer with no primary email counts as an email miss through the null-coalescing
            // false, so only the name can match it.
            var name = customer.Name.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var email = customer.PrimaryEmail?.EmailAddress.Contains(searchString, StringComparison.InvariantCultureIgnoreCase)
                ?? false;
            if (name || email)
            {
                results.Add(customer);
            }
        }

        return results;
    }

    /// <summary>
    /// Matches on name, first street line, city, the state's enum name or its description; a blank
    /// search skips the sort and returns workplaces in their given order.
    /// </summary>
    public static IEnumerable<CheckWorkplace> SearchWorkplaces(IEnumerable<CheckWorkplace> workplaces, string searchString) 
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return workplaces;

        var results = new List<CheckWorkplace>();
        foreach (var workplace in workplaces)
        {

            var name = workplace.Name.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var street = workplace.Address.Street1.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var city = workplace.Address.City.Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            // ToString gives the enum member name, while the next line tests the description text,
            // so a workplace can match either form of its state.
            var state = workplace.Address.State.ToString().Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            var description = workplace.Address.State.GetEnumDescription().Contains(searchString, StringComparison.InvariantCultureIgnoreCase);
            if (name || street || city || state || description)
            {
                results.Add(workplace);
            }
        }

        // OrderBy is deferred, so the sort runs again each time the result is enumerated.
        return results.OrderBy(x => x.Name);
    }


    /// <summary>
    /// Tests each USState by description and by member name, so either form of a state matches;
    /// Enum.GetValues yields states in value order, which the results keep. Declared async without
    /// awaiting, and results are cast to nullable to fit the return type.
    /// </summary>
    public static async Task<IEnumerable<USState?>> StateSearch(string value)
    {
        var values = Enum.GetValues(typeof(USState));
        var searchResults = new List<USState>();

        if (string.IsNullOrWhiteSpace(value))
            return values.Cast<USState?>();

        foreach (var state in values)
        {
            var name = state.GetEnumDescription().Contains(value, StringComparison.InvariantCultureIgnoreCase);
            var code = state.ToString().Contains(value, StringComparison.InvariantCultureIgnoreCase);
            if (name || code)
            {
                searchResults.Add((USState)state);
            }
        }

        return searchResults.Cast<USState?>();
    }
}
