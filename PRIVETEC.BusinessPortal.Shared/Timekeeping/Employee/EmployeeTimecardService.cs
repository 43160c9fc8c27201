/*
 * Client for the employee timecard routes, built on ApiService. Add and AddChange post a timecard
 * or a change request and get a timecard back. Get reads one timecard by id through a query
 * string. GetAll posts a filter request and gets a list back, so the filter travels in the request
 * body rather than the query.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping.Employee;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Timekeeping;

namespace PRIVETEC.BusinessPortal.Shared.Timekeeping.Employee;

public class EmployeeTimecardService : ApiService, IEmployeeTimecardService
{
    public EmployeeTimecardService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<EmployeeTimecardDto>> Add(EmployeeTimecardDto timecard)
    {
        return await PostAsync
            <EmployeeTimecardDto, EmployeeTimecardDto>(Endpoints.Add, timecard);
    }

    public async Task<HttpResult<EmployeeTimecardDto>> AddChange(AddEmployeeTimecardChangeRequest request)
    {
        return await PostAsync
            <AddEmployeeTimecardChangeRequest, EmployeeTimecardDto>(Endpoints.AddChange, request);
    }

    public async Task<HttpResult<EmployeeTimecardDto>> Get(Guid? timecardPId)
    {
        // nameof keeps the query key equal to the parameter name, giving timecardPId=<guid>, or
        // timecardPId= when the id is null. Renaming the parameter changes the key the server
        // receives.
        return await GetAsync<EmployeeTimecardDto>(Endpoints.Get, $"{nameof(timecardPId)}={timecardPId}");
    }

    public async Task<HttpResult<List<EmployeeTimecardDto>>> GetAll(GetAllEmployeeTimecardsRequest request)
    {
        return await PostAsync<GetAllEmployeeTimecardsRequest, List<EmployeeTimecardDto>>(Endpoints.GetAll, request);
    }

    public static class Endpoints
    {
        const string Controller = "EmployeeTimecard";
        public const string Add = $"{Controller}/Add";
        public const string AddChange = $"{Controller}/AddChange";
        public const string Get = $"{Controller}/Get";
        public const string GetAll = $"{Controller}/GetAll";
    }


}
