/*
 * Declares billing statement calls to add, fetch one, list by filter, finalize and delete. Every
 * call except Delete returns statement data; Delete reports only success or failure.
 */
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.Shared.Client.Billing;

public interface IBillingStatementService
{
    Task<HttpResult<BillingStatementModel>> Add(BillingStatementModel billingStatement);

    Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId);

    Task<HttpResult<List<BillingStatementModel>>> GetAll(BillingStatementFilter request);

    Task<HttpResult<BillingStatementModel>> Finalize(Guid? billingStatementPId);

    Task<HttpResult> Delete(Guid? billingStatementPId);
}
