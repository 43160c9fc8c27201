/*
 * Filters EmployeeDto sequences by FullName and PayrollEmployee sequences by Name, using a
 * case-insensitive prefix match. Search turns null into an empty list, returns the input for blank
 * search text, and otherwise lazily keeps the items for which MatchesFilter holds. MatchesFilter
 * treats blank text as a match and otherwise calls the private FilterByName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Search
{
    public static class EmployeeSearch
    {
        public static IEnumerable<EmployeeDto> Search(IEnumerable<EmployeeDto> employees, string searchString)
        {
            employees = employees ?? new List<EmployeeDto>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return employees;
            }
            // Deferred Where: matching runs when the result is enumerated.
            return employees.Where(x => MatchesFilter(x, searchString));
        }

        public static bool MatchesFilter(this EmployeeDto employee, string searchString)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(employee, searchString);
        }

        private static bool FilterByName(this EmployeeDto employee, string searchString)
        {
            // Prefix match on the whole full name: "ma" matches "Maria Lopez" but not "Ana
            // Martin".
            return employee.FullName.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Payroll counterpart of the EmployeeDto overload; the element type chooses between them.
        /// </summary>
        public static IEnumerable<PayrollEmployee> Search(IEnumerable<PayrollEmployee> employees, string searchString)
        {
            employees = employees ?? new List<PayrollEmployee>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return employees;
            }
            return employees.Where(x => MatchesFilter(x, searchString));
        }

        public static bool MatchesFilter(this PayrollEmployee employee, string searchString)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(employee, searchString);
        }

        private static bool FilterByName(this PayrollEmployee employee, string searchString)
        {
            // PayrollEmployee is matched on Name rather than FullName.
            return employee.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
