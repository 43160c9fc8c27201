/*
 * Declares asynchronous add, get and update of a CheckCompany; Add takes a CreateCompanyRequest
 * and Get a nullable business Guid.
 */
using PRIVETEC.Shared.Company;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Company;

public interface ICompanyService
{
    Task<HttpResult<CheckCompany>> Add( CreateCompanyRequest request );
    Task<HttpResult<CheckCompany>> Get( Guid? businessPId );
    Task<HttpResult<CheckCompany>> Update( CheckCompany company );
}
