/*
 * Declares batch retrieval: a filtered list driven by a GetAllBatchesRequest, or one batch fetched
 * by a nullable id.
 */
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Batches;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IBatchService
    {
        Task<HttpResult<List<BatchModel>>> GetAll(GetAllBatchesRequest request);
        Task<HttpResult<BatchModel>> Get(Guid? batchId);
    }
}
