/*
 * Maps add, read, list and update for department records onto the inherited ApiService helpers.
 * Writes post a DepartmentDto and receive one back. Get puts the department's Guid in the query,
 * while GetAll calls the bare GET_ALL route.
 */
using PRIVETEC.Shared.Client.Payroll.Department;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Models;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Payroll.Department;

public class DepartmentService : ApiService, IDepartmentService
{
	public DepartmentService(HttpClient httpClient) : base(httpClient)
    {
    }

    public async Task<HttpResult<DepartmentDto>> Add(DepartmentDto department) => await PostAsync<DepartmentDto, DepartmentDto>(Endpoints.ADD, department);
	/// <summary>
	/// A null departmentPId still sends the key, as "departmentPId=" with no value.
	/// </summary>
	public async Task<HttpResult<DepartmentDto>> Get(Guid? departmentPId) => await GetAsync<DepartmentDto>(Endpoints.GET, $"departmentPId={departmentPId}");
    public async Task<HttpResult<List<DepartmentDto>>> GetAll(Guid? businessPId) => await GetAsync<List<DepartmentDto>>(Endpoints.GET_ALL);
    public async Task<HttpResult<DepartmentDto>> Update(DepartmentDto department) => await PostAsync<DepartmentDto, DepartmentDto>(Endpoints.UPDATE, department);

    /// <summary>
    /// Every route starts with "Department/" taken from the private Controller constant, so
    /// renaming the server controller means changing only that one value.
    /// </summary>
    public new static class Endpoints
    {
        private const string Controller = "Department";
        public const string ADD = $"{Controller}/Add";
        public const string GET = $"{Controller}/Get";
        public const string GET_ALL = $"{Controller}/GetAll";
        public const string UPDATE = $"{Controller}/Update";
    }
}
