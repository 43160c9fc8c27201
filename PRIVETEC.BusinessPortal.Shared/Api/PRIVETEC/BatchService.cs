/*
 * Reads batches from the server, either one by id through a GET or a filtered list by posting a
 * GetAllBatchesRequest body.
 */
using PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Requests.Garridex.Batches;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

public class BatchService : ApiService, IBatchService
{
    public BatchService(HttpClient httpClient)
        : base(httpClient) { }

    /// <summary>
    /// When batchId has no value, the query argument is null rather than "batchId=", so no batch id
    /// is sent.
    /// </summary>
    public async Task<HttpResult<BatchModel>> Get(Guid? batchId) =>
        await GetAsync<BatchModel>(
            "Batch/Get",
            batchId.HasValue ? $"batchId={batchId}" : null
        );

    /// <summary>
    /// The filter criteria go in a POST body rather than the query string.
    /// </summary>
    public async Task<HttpResult<List<BatchModel>>> GetAll(
        GetAllBatchesRequest request
    ) => await PostAsync<GetAllBatchesRequest, List<BatchModel>>("Batch/GetAll", request);
}
