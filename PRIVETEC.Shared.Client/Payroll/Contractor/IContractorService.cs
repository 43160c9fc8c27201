/*
 * Declares asynchronous contractor operations: add, sync, lookups by internal Guid or by a string
 * id, filtered listing, update, and paystub listing and PDF retrieval, each returning an
 * HttpResult.
 */
using PRIVETEC.Shared.DTOs.Check.Paystub;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Contractor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Payroll.Contractor;

namespace PRIVETEC.Shared.Client.Payroll.Contractor;

public interface IContractorService
{
    Task<HttpResult<ContractorDto>> Add( ContractorDto contractor );
    Task<HttpResult<List<ContractorDto>>> Sync();
    Task<HttpResult<ContractorDto>> Get( Guid? contractorPId );
    Task<HttpResult<ContractorDto>> GetByCheckId( string contractorId );
    Task<HttpResult<List<ContractorDto>>> GetAll( GetAllContractorsRequest request );
    Task<HttpResult<ContractorDto>> Update( ContractorDto contractor );
    Task<HttpResult<List<CheckContractorPaystub>>> Paystubs( Guid? contractorPId );
    /// <summary>
    /// Needs both the contractor's Guid and a payroll id, and returns the file as FileData.
    /// </summary>
    Task<HttpResult<FileData>> PaystubPdf( Guid? contractorPId, string payrollId );
}
