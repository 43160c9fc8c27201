/*
 * Holds the employee timecard slice of the Fluxor store: the timecard list, the selected timecard
 * and the request used to fetch all timecards. The two DTO fields may be null. The constructor
 * never leaves the request null.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase
{
    public class EmployeeTimecardState(
        List<EmployeeTimecardDto>? employeeTimecards = null,
        EmployeeTimecardDto? selectedEmployeeTimecard = null,
        GetAllEmployeeTimecardsRequest? getAllRequest = null
    ) : Feature<EmployeeTimecardState>
    {
        public List<EmployeeTimecardDto>? EmployeeTimecards { get; set; } = employeeTimecards;
        public EmployeeTimecardDto? SelectedEmployeeTimecard { get; set; } = selectedEmployeeTimecard;
        /// <summary>
        /// The ?? fallback means passing null, or omitting the argument, still yields a
        /// default-constructed request.
        /// </summary>
        public GetAllEmployeeTimecardsRequest GetAllEmployeeTimecardsRequest { get; set; } = getAllRequest ?? new();
        public override string GetName()
        {
            return "Employee Timecard State";
        }

        protected override EmployeeTimecardState GetInitialState()
        {
            // Passing new() here has the same effect as passing null, since the constructor
            // substitutes a fresh request either way.
            return new EmployeeTimecardState(null, null, new());
        }

        public EmployeeTimecardState ResetState()
        {
            // Each reset gets its own new request instance, so values set on the earlier request
            // are not carried over.
            var newState = GetInitialState();
            return newState;
        }
    }
}
