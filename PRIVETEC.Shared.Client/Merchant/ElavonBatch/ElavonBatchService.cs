using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Filters.Merchant;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.ElavonBatch;

/// <summary>
/// Routes come from the nested Endpoints constants rather than inline strings.
/// </summary>
public class ElavonBatchService : ApiService, IElavonBatchService
{
    public ElavonBatchService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Gets a single batch by PID (SP)
    /// </summary>
    public async Task<HttpResult<BatchModel>> Get(Guid? batchPId)
    {
        var queryString = $"batchPId={batchPId}";
        // A null batchPId is sent as an empty "batchPId=" value.
        return await GetAsync<BatchModel>(Endpoints.GET, queryString);
    }

    /// <summary>
    /// Gets batches for multiple businesses/accounts with business info
    /// </summary>
    public async Task<HttpResult<List<BatchModel>>> GetAll(MultiBusinessBatchFilter request)
    {
        // Both GetAll overloads post to the same GET_ALL route; the body type alone tells the
        // server which filter is meant.
        return await PostAsync<MultiBusinessBatchFilter, List<BatchModel>>(Endpoints.GET_ALL, request);
    }

    /// <summary>
    /// Gets all batches for an application with optional filtering and pagination
    /// </summary>
    /// <param name="request">Batches request containing search term, pagination, and application ID</param>
    /// <returns>List of batches matching the criteria</returns>
    public async Task<HttpResult<List<BatchModel>>> GetAll(BatchesRequest request)
    {
        // Overload resolution picks this method for a BatchesRequest and the one above for a
        // MultiBusinessBatchFilter.
        return await PostAsync<BatchesRequest, List<BatchModel>>(Endpoints.GET_ALL, request);
    }

    #region endpoints

    /// <summary>
    /// API endpoint paths for merchant batch operations
    /// </summary>
    public static class Endpoints
    {
        private const string CONTROLLER = "ElavonBatch";
        /// <summary>
        /// The routes are compile-time constants built from CONTROLLER, so renaming it changes
        /// every route here.
        /// </summary>
        public const string GET = $"{CONTROLLER}/Get";
        public const string GET_ALL = $"{CONTROLLER}/GetAll";
    }
    #endregion
}
