/*
 * Declares read-only access to billing statements: the full list, or one statement fetched by a
 * nullable id.
 */
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Billing;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC.Interfaces
{
    public interface IBillingStatementService
    {
        Task<HttpResult<List<BillingStatementModel>>> GetAll();
        Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId);
    }
}
