/*
 * Posts employee timecard break data to the EmployeeTimecardBreak routes through ApiService. Both
 * calls, adding a break and adding a change to a break, send their payload and receive an
 * EmployeeTimecardDto. The response is therefore typed as the whole timecard rather than as a
 * break.
 */
using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;

namespace PRIVETEC.BusinessPortal.Shared.Timekeeping.Employee;

public class EmployeeTimecardBreakService : ApiService, IEmployeeTimecardBreakService
{
    public EmployeeTimecardBreakService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardBreakDto timecardBreak)
    {
        // The second generic argument sets the response type, so changing it would change what
        // every caller receives.
        return await base.PostAsync<EmployeeTimecardBreakDto, EmployeeTimecardDto>(
            Endpoints.Add, 
            timecardBreak);
    }

    public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardBreakChangeRequest request)
    {
        return await base.PostAsync<AddEmployeeTimecardBreakChangeRequest, EmployeeTimecardDto>(
            Endpoints.AddChange,
            request);   
    }

   public static class Endpoints
    {
        const string Controller = "EmployeeTimecardBreak";
        public const string Add = $"{Controller}/Add";
        public const string AddChange = $"{Controller}/AddChange";
    }
}
