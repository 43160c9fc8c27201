using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.ElavonBatch;

/// <summary>
/// Batch client service; unlike the other contracts here it declares no Endpoints class.
/// </summary>
public interface IElavonBatchService
{
    /// <summary>
    /// Query batch.
    /// </summary>
    /// <param name="batchPId">Batch's primary ID.</param>
    /// <returns>HTTP response containing response detail.</returns>
    public Task<HttpResult<BatchModel>> Get( Guid? batchPId );
    
    /// <summary>
    /// Query list of batch.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    public Task<HttpResult<List<BatchModel>>> GetAll( MultiBusinessBatchFilter request );

    /// <summary>
    /// Query list of batch.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    public Task<HttpResult<List<BatchModel>>> GetAll( BatchesRequest request );
}
