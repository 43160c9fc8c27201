using PRIVETEC.Shared.Merchant.Installment;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.Shared.Client.Merchant.Installment;

/// <summary>
/// Installment client service.
/// </summary>
public interface IInstallmentService
{
    /// <summary>
    /// Add installment payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<InstallmentPayment>> Add( CreateInstallmentPaymentRequest request );

    /// <summary>
    /// Query multiple installment payment.
    /// </summary>
    /// <param name="request">Request object containing parameter(s) for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<InstallmentPayment>> Get( QueryInstallmentPaymentRequest request );

    /// <summary>
    /// Query multiple installment payments.
    /// </summary>
    /// <param name="filter">Request object containing filters for the retrieval.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<List<InstallmentPayment>>> Query( QueryInstallmentPaymentsRequest filter );

    /// <summary>
    /// Update installment payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<InstallmentPayment>> Update( UpdateInstallmentPaymentRequest request );

    /// <summary>
    /// Submit installment payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult<InstallmentPayment>> Submit( SubmitInstallmentPaymentRequest request );

    /// <summary>
    /// Delete installment payment.
    /// </summary>
    /// <param name="request">Request object containing sale data.</param>
    /// <returns>HTTP response containing response detail.</returns>
    Task<HttpResult> Delete( DeleteInstallmentPaymentRequest request );
    
    /// <summary>
    /// Each route is this prefix plus the action, for example "Installment/Submit"; the constants
    /// must stay in step with the interface methods above.
    /// </summary>
    public static class Endpoints
    {
        /// <summary>
        /// Renaming this changes all six installment routes at once, so it must keep matching the
        /// server controller.
        /// </summary>
        private const string CONTROLLER = "Installment";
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
