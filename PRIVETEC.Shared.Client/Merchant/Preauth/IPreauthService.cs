using PRIVETEC.Shared.Merchant.Preauth;
using PRIVETEC.Shared.Merchant.Transactions;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Preauth;

/// <summary>
/// Preauth client service.
/// </summary>
public interface IPreauthService
{
    /// <summary>
    /// Preauthorize transaction.
    /// </summary>
    /// <param name="request">Request object containing preauthorization data.</param>
    /// <returns>HTTP response containing response details.</returns>
    Task<HttpResult<ConvergeTransaction>> Preauthorize( PreauthorizeRequest request );   
    
    /// <summary>
    /// Increment preauthorize.
    /// </summary>
    /// <param name="request">Request object containing increment data.</param>
    /// <returns>HTTP response containing response details.</returns>
    Task<HttpResult<PreauthIncrementResponse>> Increment( PreauthIncrementRequest request );

    /// <summary>
    /// Complete preauthorization.
    /// </summary>
    /// <param name="request">Request object containing preauthorization complete data.</param>
    /// <returns>HTTP response containing response details.</returns>
    Task<HttpResult<PreauthCompleteResponse>> Complete( PreauthCompleteRequest request );   
    
    /// <summary>
    /// Delete transaction.
    /// </summary>
    /// <param name="request">Request object containing delete data.</param>
    /// <returns>HTTP response containing response details.</returns>
    Task<HttpResult<PreauthDeleteResponse>> Delete( PreauthDeleteRequest request );
    
    /// <summary>
    /// Preauthorize, Increment, Complete and Delete each have their own route, one for each step of
    /// a preauthorization.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Renaming this changes all four preauthorization routes, so it must keep matching the
        /// server controller.
        /// </summary>
        private const string CONTROLLER = "Preauth";
        /// <summary>
        /// Preauthorize returns a full transaction, while the later steps return their own response
        /// types.
        /// </summary>
        public const string PREAUTHORIZE = CONTROLLER + "/Preauthorize";
        public const string INCREMENT = CONTROLLER + "/Increment";
        public const string COMPLETE = CONTROLLER + "/Complete";
        public const string DELETE = CONTROLLER + "/Delete";
    }
}
