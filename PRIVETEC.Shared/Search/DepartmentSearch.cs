/*
 * Filters DepartmentDto and PayrollDepartment sequences by a case-insensitive prefix of Name. Each
 * Search overload turns null into an empty list and returns everything for blank search text.
 * Otherwise it lazily applies the type's MatchesFilter, which delegates to the private
 * FilterByName. MatchesFilter is also public for checking one department at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Payroll.Payroll;

namespace PRIVETEC.Shared.Search
{
    public static class DepartmentSearch
    {
        public static IEnumerable<DepartmentDto> Search(IEnumerable<DepartmentDto> departments, string searchString)
        {
            departments = departments ?? new List<DepartmentDto>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return departments;
            }
            // The filter is deferred, so it runs each time the returned sequence is enumerated.
            return departments.Where(x => MatchesFilter(x, searchString));
        }

        /// <summary>
        /// Mirrors the DepartmentDto overload for payroll departments, and the element type selects
        /// which one is called.
        /// </summary>
        public static IEnumerable<PayrollDepartment> Search(IEnumerable<PayrollDepartment> departments, string searchString)
        {
            departments = departments ?? new List<PayrollDepartment>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return departments;
            }
            return departments.Where(x => MatchesFilter(x, searchString));
        }

        public static bool MatchesFilter(this DepartmentDto department, string searchString)
        {
            // Blank search text matches every department, the same result Search gives.
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(department, searchString);
        }

        private static bool FilterByName(this DepartmentDto department, string searchString)
        {
            // Prefix only: "fin" matches "Finance" but not "Corporate Finance".
            return department.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Same rule as the DepartmentDto version, applied to PayrollDepartment.
        /// </summary>
        public static bool MatchesFilter(this PayrollDepartment department, string searchString)
        {
            return string.IsNullOrWhiteSpace(searchString) || FilterByName(department, searchString);
        }

        private static bool FilterByName(this PayrollDepartment department, string searchString)
        {
            return department.Name.StartsWith(searchString, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
