using PRIVETEC.Shared.Merchant.Recurring;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Recurring;

/// <summary>
/// Recurring client service.
/// </summary>
public interface IRecurringService
{
    /// <summary>
    /// Add recurring payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<RecurringPayment>> Add( CreateRecurringPaymentRequest request );

    /// <summary>
    /// Query multiple recurring payment.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<RecurringPayment>> Get( QueryRecurringPaymentRequest request );
    
    /// <summary>
    /// Query multiple recurring payments.
    /// </summary>
    /// <param name="filter">Request object containing filters for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<List<RecurringPayment>>> Query( QueryRecurringPaymentsRequest filter );

    /// <summary>
    /// Update recurring payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<RecurringPayment>> Update( UpdateRecurringPaymentRequest request );

    /// <summary>
    /// Submit recurring payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<RecurringPayment>> Submit( SubmitRecurringPaymentRequest request );    
    
    /// <summary>
    /// Delete recurring payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult> Delete( DeleteRecurringPaymentRequest request );
    
    /// <summary>
    /// Each route is this prefix plus the action, for example "Recurring/Submit"; the constants
    /// must stay in step with the interface methods above.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Renaming this changes all six recurring routes at once, so it must keep matching the
        /// server controller.
        /// </summary>
        private const string CONTROLLER = "Recurring";
        public const string ADD = CONTROLLER + "/Add";
        public const string GET = CONTROLLER + "/Get";
        public const string QUERY = CONTROLLER + "/Query";
        public const string UPDATE = CONTROLLER + "/Update";
        /// <summary>
        /// Submit has its own route apart from Update, so changing saved data and sending it are
        /// separate server actions.
        /// </summary>
        public const string SUBMIT = CONTROLLER + "/Submit";
        public const string DELETE = CONTROLLER + "/Delete";
    }
}
