/*
 * Declares business calls to add, fetch one, list by filter, and update, all returning a
 * BusinessModel or a list of them.
 */
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.Shared.Client.Business;

public interface IBusinessService
{
    Task<HttpResult<BusinessModel>> Add(AddBusinessRequest request);

    Task<HttpResult<BusinessModel>> Get(Guid? businessPId);

    Task<HttpResult<List<BusinessModel>>> GetAll(BusinessFilter request);

    /// <summary>
    /// Update has two overloads, one taking a whole BusinessModel and one an UpdateBusinessRequest;
    /// the argument type decides which one runs.
    /// </summary>
    Task<HttpResult<BusinessModel>> Update(BusinessModel business);

    Task<HttpResult<BusinessModel>> UpdatePayrollStep(UpdatePayrollStepRequest request);

    Task<HttpResult<BusinessModel>> Update(UpdateBusinessRequest request);
}
