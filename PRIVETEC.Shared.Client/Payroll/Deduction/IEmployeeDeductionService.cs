/*
 * Declares asynchronous add, get, update and delete of CheckDeduction records keyed by a string
 * id, plus listings by business and by employee Guid.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Payroll.Deduction;

public interface IEmployeeDeductionService
{
    Task<HttpResult<CheckDeduction>> Add( CheckDeduction deduction );
    Task<HttpResult<CheckDeduction>> Get( string deductionId );
    Task<HttpResult<List<CheckDeduction>>> GetAll( Guid? businessPId );
    Task<HttpResult<List<CheckDeduction>>> GetAllByEmployee( Guid? employeePId );
    Task<HttpResult<CheckDeduction>> Update( CheckDeduction deduction );
    /// <summary>
    /// Returns the non-generic HttpResult with no deduction payload.
    /// </summary>
    Task<HttpResult> Delete( string deductionId );
}
