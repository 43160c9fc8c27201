using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Merchant.Batch;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.ElavonBatch;

/// <summary>
/// Routes come from the nested Endpoints class.
/// </summary>
public class ElavonBatchTransactionService : ApiService, IElavonBatchTransactionService
{
    public ElavonBatchTransactionService(HttpClient httpClient) : base(httpClient)
    {
    }

    /// <summary>
    /// Gets all batch transactions for an application with optional filtering and pagination.
    /// </summary>
    /// <param name="request">Transactions request containing filter, pagination, and application ID</param>
    /// <returns>List of batch transactions matching the criteria</returns>
    public async Task<HttpResult<List<BatchTransactionModel>>> GetAll(TransactionsRequest request)
    {
        return await PostAsync<TransactionsRequest, List<BatchTransactionModel>>(Endpoints.GET_ALL, request);
    }

    /// <summary>
    /// Gets all chargeback transactions for an application with optional filtering and pagination.
    /// </summary>
    /// <param name="request">Transactions request containing filter, pagination, and application ID</param>
    /// <returns>List of chargeback transactions matching the criteria</returns>
    public async Task<HttpResult<List<BatchTransactionModel>>> Chargebacks(TransactionsRequest request)
    {
        // Chargebacks takes the same TransactionsRequest as GetAll and differs only in its route.
        return await PostAsync<TransactionsRequest, List<BatchTransactionModel>>(Endpoints.CHARGEBACKS, request);
    }

    #region endpoints

    /// <summary>
    /// API endpoint paths for merchant batch transaction operations
    /// </summary>
    public static class Endpoints
    {
        private const string CONTROLLER = "ElavonBatchTransaction";
        /// <summary>
        /// The routes are built from CONTROLLER, so renaming it changes all three.
        /// </summary>
        public const string GET_ALL = $"{CONTROLLER}/GetAll";
        public const string CHARGEBACKS = $"{CONTROLLER}/Chargebacks";
        /// <summary>
        /// No method in this class posts to CARD_BRAND_BREAKDOWN.
        /// </summary>
        public const string CARD_BRAND_BREAKDOWN = $"{CONTROLLER}/CardBrandBreakdown";
    }
    #endregion
}
