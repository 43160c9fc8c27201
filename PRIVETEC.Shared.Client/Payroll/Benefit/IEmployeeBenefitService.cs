/*
 * Declares asynchronous create, get, update and delete of CheckBenefit records keyed by a string
 * id, plus two list calls.
 */
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Benefit;

public interface IEmployeeBenefitService
{
    Task<HttpResult<CheckBenefit>> Create( CheckBenefit benefit );
    Task<HttpResult<CheckBenefit>> Get( string benefitId );
    Task<HttpResult<List<CheckBenefit>>> GetAll( Guid? businessPId );
    /// <summary>
    /// Lists by employee, whereas GetAll lists by business.
    /// </summary>
    Task<HttpResult<List<CheckBenefit>>> GetAllByEmployee( Guid? employeePId );
    Task<HttpResult<CheckBenefit>> Update( CheckBenefit benefit );
    Task<HttpResult> Delete( string benefitId );
}
