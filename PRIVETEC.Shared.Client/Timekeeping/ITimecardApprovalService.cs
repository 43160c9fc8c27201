/*
 * Declares a single approval call: an ApproveTimecardsRequest goes in and a list of
 * EmployeeTimecardDto comes back.
 */
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Threading.Tasks;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Timekeeping;

namespace PRIVETEC.Shared.Client.Timekeeping
{
    public interface ITimecardApprovalService
    {
       Task<HttpResult<List<EmployeeTimecardDto>>> ApproveEmployeeTimecards(ApproveTimecardsRequest request);
    }
}
