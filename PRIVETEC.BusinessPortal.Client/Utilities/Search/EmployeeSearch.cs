/*
 * Prefix search over employees by full name or email, case-insensitive under the invariant
 * culture. Blank text returns the input unchanged, and a null list becomes empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;

namespace PRIVETEC.BusinessPortal.Client.Utilities.Search
{
    public static class EmployeeSearch
    {
        public static IEnumerable<EmployeeDto> Search(IEnumerable<EmployeeDto> employees, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString) || employees == null)
                return employees ?? new List<EmployeeDto>();

            // A null Email counts as no match. For example, "jo" still finds an employee named
            // John who has no email, through FullName.
            return employees.Where(x => x.FullName.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ||
                                       (x.Email?.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase) ?? false)).ToList();
        }
    }
}
