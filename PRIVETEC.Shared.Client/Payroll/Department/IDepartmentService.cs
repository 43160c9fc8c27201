/*
 * Declares asynchronous add, get, list and update of DepartmentDto records; Get is keyed by a
 * department Guid and GetAll by a business Guid.
 */
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Department;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Department;

public interface IDepartmentService
{
    Task<HttpResult<DepartmentDto>> Add( DepartmentDto department );
    Task<HttpResult<DepartmentDto>> Get( Guid? departmentPId );
    Task<HttpResult<List<DepartmentDto>>> GetAll( Guid? businessPId );
    Task<HttpResult<DepartmentDto>> Update( DepartmentDto department );
}
