/*
 * Adds, reads and updates a business's timekeeping settings through ApiService. Add and Update
 * post the full settings DTO and get a settings DTO back. GetByBusiness sends a GET to
 * TimekeepingSettings/Get with no query string.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Client.Timekeeping;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Timekeeping;
using PRIVETEC.Shared.Models;

namespace PRIVETEC.BusinessPortal.Shared.Timekeeping;

public class TimekeepingSettingsService : ApiService, ITimekeepingSettingsService
{
    public TimekeepingSettingsService(HttpClient httpClient) : base(httpClient) { }

    public async Task<HttpResult<TimekeepingSettingsDto>> Add(TimekeepingSettingsDto timekeepingSettings)
    {
        return await base.PostAsync<TimekeepingSettingsDto, TimekeepingSettingsDto>(
            Endpoints.Add, 
            timekeepingSettings);
    }

    public async Task<HttpResult<TimekeepingSettingsDto>> GetByBusiness(Guid? businessPId = null)
    {
        return await base.GetAsync<TimekeepingSettingsDto>(endpoint: Endpoints.Get);
    }

    public async Task<HttpResult<TimekeepingSettingsDto>> Update(TimekeepingSettingsDto timekeepingSettings)
    {
        return await base.PostAsync<TimekeepingSettingsDto, TimekeepingSettingsDto>(
            Endpoints.Update, 
            timekeepingSettings);
    }

    public static class Endpoints
    {
        /// <summary>
        /// Routes are relative Controller/Action paths, for example TimekeepingSettings/Update.
        /// </summary>
        const string Controller = "TimekeepingSettings";
        public const string Add = $"{Controller}/Add";
        public const string Get = $"{Controller}/Get";
        public const string Update = $"{Controller}/Update";
    }
}
