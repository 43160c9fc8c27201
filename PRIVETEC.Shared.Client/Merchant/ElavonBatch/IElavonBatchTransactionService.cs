using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.ElavonBatch;

/// <summary>
/// Elavon batch transaction client service.
/// </summary>
public interface IElavonBatchTransactionService
{
    /// <summary>
    /// Query batch.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<List<BatchTransactionModel>>> GetAll( TransactionsRequest request );
    
    /// <summary>
    /// Query batch containing transactions with chargebacks.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<List<BatchTransactionModel>>> Chargebacks( TransactionsRequest request );
}
