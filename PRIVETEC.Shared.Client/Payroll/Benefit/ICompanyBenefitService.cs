/*
 * Declares asynchronous create, get, list, update and delete of company benefits; single records
 * are keyed by a string id, and the list by a nullable business Guid.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Benefit;

public interface ICompanyBenefitService
{
    Task<HttpResult<CheckCompanyBenefit>> Create( CheckCompanyBenefit benefit );
    Task<HttpResult<CheckCompanyBenefit>> Get( string benefitId );
    Task<HttpResult<List<CheckCompanyBenefit>>> GetAll( Guid? businessPId );
    Task<HttpResult<CheckCompanyBenefit>> Update( CheckCompanyBenefit benefit );
    Task<HttpResult> Delete( string benefitId );
}
