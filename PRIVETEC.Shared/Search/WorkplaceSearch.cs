/*
 * Filters workplace lists by a case-insensitive prefix match on the name or any address field.
 * Each of the two workplace types gets the same three parts: a Search over a list, a public
 * MatchesFilter that tests one workplace, and private per-field tests that MatchesFilter combines
 * with OR. A blank search string gives the input sequence back unfiltered, and a null list is
 * treated as empty.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Search;

public static class WorkplaceSearch
{
    public static IEnumerable<WorkplaceDto> Search(IEnumerable<WorkplaceDto> workplaces, string searchString)
    {
        // A null list becomes an empty one, so callers always get back a sequence they can
        // enumerate.
        if (workplaces == null)
        {
            workplaces = new List<WorkplaceDto>();
        }
        
        if (string.IsNullOrWhiteSpace(searchString))
        {
            // Returns the caller's own sequence as it is; nothing is copied or filtered.
            return workplaces;
        }

        // Where is lazy, so the matching runs each time the caller enumerates the result.
        return workplaces.Where(x => x.MatchesFilter(searchString));
    }
    
    public static bool MatchesFilter(this WorkplaceDto workplace, string searchString)
    {
        // Checked again here because MatchesFilter is public and can be called without going
        // through Search.
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return true;
        }
        // The tests stop at the first field that matches, in this order; for example, "spr"
        // matches a city of "Springfield" even if the name does not start with it.
        return workplace.FilterByName(searchString) 
               || workplace.FilterByStreet1(searchString) 
               || workplace.FilterByStreet2(searchString) 
               || workplace.FilterByCity(searchString) 
               || workplace.FilterByState(searchString)
               || workplace.FilterByZipcode(searchString);
    }
    
    private static bool FilterByName(this WorkplaceDto workplace, string searchString)
    {
        // Name, Street1, City and Zipcode are used without null checks, so they must be set for
        // any workplace that reaches these tests.
        return workplace.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByStreet1(this WorkplaceDto workplace, string searchString)
    {
        return workplace.Address.Street1.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByStreet2(this WorkplaceDto workplace, string searchString)
    {
        // Street2 is optional: a null value counts as no match.
        return workplace.Address.Street2?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }
    
    private static bool FilterByCity(this WorkplaceDto workplace, string searchString)
    {
        return workplace.Address.City.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByState(this WorkplaceDto workplace, string searchString)
    {
        // The match is made on the text that the state's Description extension returns.
        return workplace.Address.State.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByZipcode(this WorkplaceDto workplace, string searchString)
    {
        return workplace.Address.Zipcode.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    /// <summary>
    /// Same as the WorkplaceDto overload: a null list is treated as empty, a blank string returns
    /// the input, and otherwise the result is a lazy filter.
    /// </summary>
    public static IEnumerable<PayrollWorkplace> Search(IEnumerable<PayrollWorkplace> workplaces, string searchString)
    {
        if (workplaces == null)
        {
            workplaces = new List<PayrollWorkplace>();
        }
        
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return workplaces;
        }

        return workplaces.Where(x => x.MatchesFilter(searchString));
    }
    
    /// <summary>
    /// Same order of field tests and the same short-circuiting as the WorkplaceDto version.
    /// </summary>
    public static bool MatchesFilter(this PayrollWorkplace workplace, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
        {
            return true;
        }
        return workplace.FilterByName(searchString) 
               || workplace.FilterByStreet1(searchString) 
               || workplace.FilterByStreet2(searchString) 
               || workplace.FilterByCity(searchString) 
               || workplace.FilterByState(searchString)
               || workplace.FilterByZipcode(searchString);
    }
    
    private static bool FilterByName(this PayrollWorkplace workplace, string searchString)
    {
        return workplace.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByStreet1(this PayrollWorkplace workplace, string searchString)
    {
        return workplace.Address.Street1.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByStreet2(this PayrollWorkplace workplace, string searchString)
    {
        // As above, a missing Street2 counts as no match and does not throw.
        return workplace.Address.Street2?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false;
    }
    
    private static bool FilterByCity(this PayrollWorkplace workplace, string searchString)
    {
        return workplace.Address.City.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByState(this PayrollWorkplace workplace, string searchString)
    {
        return workplace.Address.State.Description().StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
    
    private static bool FilterByZipcode(this PayrollWorkplace workplace, string searchString)
    {
        return workplace.Address.Zipcode.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
    }
}
