/*
 * Declares the Fluxor actions for employee timecards: replacing or updating the timecard list,
 * choosing one timecard, swapping the get-all request, and clearing the state.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions
{
    #region ReplaceEmployeeTimecardsAction
    public record ReplaceEmployeeTimecardsAction(List<EmployeeTimecardDto>? EmployeeTimecards);
    #endregion
    #region ResetEmployeeTimecardStateAction
    public record ResetEmployeeTimecardStateAction;
    #endregion
    #region SelectEmployeeTimecardAction
    /// <summary>
    /// The payload is nullable, so dispatching null is allowed by the type.
    /// </summary>
    public record SelectEmployeeTimecardAction(EmployeeTimecardDto? EmployeeTimecard);
    #endregion
    #region UpdateEmployeeTimecardsAction
    public record UpdateEmployeeTimecardsAction(List<EmployeeTimecardDto>? EmployeeTimecards);
    #endregion
    #region UpdateGetAllEmployeeTimecardsRequestAction
    /// <summary>
    /// Unlike the other payloads, the request is declared non-nullable.
    /// </summary>
    public record UpdateGetAllEmployeeTimecardsRequestAction(GetAllEmployeeTimecardsRequest GetAllEmployeeTimecardsRequest);
    #endregion
}
