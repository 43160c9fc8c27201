/*
 * Wraps Business routes as typed async calls through ApiService. Listing posts a BusinessFilter as
 * a body rather than as a query. The two Update overloads are told apart by argument type: a full
 * BusinessModel goes to Business/Update and an UpdateBusinessRequest goes to
 * Business/UpdateRequest. Both, like UpdatePayrollStep, return the business model the server sends
 * back.
 */
using PRIVETEC.Shared.Business;
using PRIVETEC.Shared.Client.Business;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Shared.Api.PRIVETEC;

/// <summary>
/// Business profile calls. Two Update overloads post to different routes.
/// </summary>
public class BusinessService : ApiService, IBusinessService
{
    public BusinessService(HttpClient httpClient)
        : base(httpClient) { }

    public async Task<HttpResult<BusinessModel>> Add(AddBusinessRequest request) =>
        await PostAsync<AddBusinessRequest, BusinessModel>("Business/Add", request);

    public async Task<HttpResult<List<BusinessModel>>> GetAll(BusinessFilter request) =>
        await PostAsync<BusinessFilter, List<BusinessModel>>("Business/GetAll", request);

    public async Task<HttpResult<BusinessModel>> Get(Guid? businessPId)
    {
        return await GetAsync<BusinessModel>(
            "Business/Get"
        );
    }

    public async Task<HttpResult<BusinessModel>> Update(BusinessModel business) =>
        await PostAsync<BusinessModel, BusinessModel>("Business/Update", business);

    public async Task<HttpResult<BusinessModel>> Update(UpdateBusinessRequest request) =>
        await PostAsync<UpdateBusinessRequest, BusinessModel>(
            "Business/UpdateRequest",
            request
        );

    /// <summary>
    /// Posts only the payroll step request, not a full business model, to a route of its own.
    /// </summary>
    public async Task<HttpResult<BusinessModel>> UpdatePayrollStep(
        UpdatePayrollStepRequest request
    ) =>
        await PostAsync<UpdatePayrollStepRequest, BusinessModel>(
            "Business/UpdatePayrollStep",
            request
        );
}
