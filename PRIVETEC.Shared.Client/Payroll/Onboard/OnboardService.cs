/*
 * Fetches onboarding links and asks the API to send onboarding links, all through the Onboard
 * route, with one GET per method and each result built by Read. Two client sources are in play:
 * the two Send methods resolve the keyed HttpClient registered as "apiClient-long" from the
 * service provider, while every Get...Link method asks the factory for a client of the
 * ClientSettings.ApiClient registration. Each link method puts a business, employee or contractor
 * id in the query and expects a CheckOnboardLink body back, while the Send methods expect no typed
 * body. No state is kept between calls.
 */
using System;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.HttpClients;
using PRIVETEC.Shared.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Net.Http.Json;
using static PRIVETEC.Shared.Client.Payroll.Onboard.IOnboardService;

namespace PRIVETEC.Shared.Client.Payroll.Onboard
{
    public interface IOnboardService
    {
        Task<HttpResult> SendEmployeeOnboardLink(Guid? employeePId);
        Task<HttpResult> SendContractorOnboardLink(Guid? contractorPId);
        Task<HttpResult<CheckOnboardLink>> GetCompanyOnboardLink(Guid? businessPId, string signerTitle = null);
        Task<HttpResult<CheckOnboardLink>> GetBankAccountSetupLink(Guid? businessPId, string signerTitle = null);
        Task<HttpResult<CheckOnboardLink>> GetFilingAuthorizationLink(Guid? businessPId, string signerTitle = null);
        Task<HttpResult<CheckOnboardLink>> GetCompanyTaxSetupLink(Guid? businessPId, string signerTitle = null);
        Task<HttpResult<CheckOnboardLink>> GetCompanyEmployeeSetupLink(Guid? businessPId);
        Task<HttpResult<CheckOnboardLink>> GetCompanyAccountingIntegrationLink(Guid? businessPId);
        Task<HttpResult<CheckOnboardLink>> GetEmployeeOnboardLink(Guid? employeePId);
        Task<HttpResult<CheckOnboardLink>> GetContractorOnboardLink(Guid? contractorPId);
    }

    /// <summary>
    /// Both the service provider and the client factory are taken because the two groups of methods
    /// obtain their HttpClient differently; the primary-constructor parameters stay captured for
    /// the life of the instance.
    /// </summary>
    public class OnboardService(IServiceProvider services, IHttpClientFactory factory) : IOnboardService
    {
        public async Task<HttpResult> SendEmployeeOnboardLink(Guid? employeePId)
        {
            // GetRequiredKeyedService throws if no HttpClient is registered under this key, so the
            // call fails before any request goes out. The key is a string literal here rather than
            // a ClientSettings constant, so it has to match the registration text exactly.
            var client = services.GetRequiredKeyedService<HttpClient>("apiClient-long");
            // The id travels in the query string, and a null employeePId is interpolated as
            // nothing, leaving employeePId= with no value.
            var response = await client.GetAsync($"{ControllerName.Onboard}/SendEmployeeOnboardLink?employeePId={employeePId}");

            // The non-generic Read overload matches the non-generic HttpResult this method
            // returns.
            return await response.Read();
        }

        public async Task<HttpResult> SendContractorOnboardLink(Guid? contractorPId)
        {
            var client = services.GetRequiredKeyedService<HttpClient>("apiClient-long");
            var response = await client.GetAsync($"{ControllerName.Onboard}/SendContractorOnboardLink?contractorPId={contractorPId}");

            return await response.Read();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetCompanyOnboardLink(Guid? businessPId,
            string signerTitle = null)
        {
            // Clients created by IHttpClientFactory need not be disposed, because the factory
            // pools and manages their handlers, so this client is simply left to go out of scope.
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetCompanyOnboardLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetBankAccountSetupLink(Guid? businessPId,
            string signerTitle = null)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetBankAccountSetupLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetFilingAuthorizationLink(Guid? businessPId,
            string signerTitle = null)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetFilingAuthorizationLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetCompanyTaxSetupLink(Guid? businessPId,
            string signerTitle = null)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetCompanyTaxSetupLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetCompanyEmployeeSetupLink(Guid? businessPId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetCompanyEmployeeSetupLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetCompanyAccountingIntegrationLink(Guid? businessPId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetCompanyAccountingIntegrationLink?businessPId={businessPId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetEmployeeOnboardLink(Guid? employeePId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetEmployeeOnboardLink?employeePId={employeePId}");

            return await response.Read<CheckOnboardLink>();
        }

        public async Task<HttpResult<CheckOnboardLink>> GetContractorOnboardLink(Guid? contractorPId)
        {
            var client = factory.CreateClient(ClientSettings.ApiClient);
            // This has the same shape as the employee variant but is keyed by contractorPId, and a
            // null id likewise leaves the query value empty.
            var response = await client.GetAsync($"{ControllerName.Onboard}/GetContractorOnboardLink?contractorPId={contractorPId}");

            return await response.Read<CheckOnboardLink>();
        }
    }
}
