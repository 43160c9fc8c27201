/*
 * Posts a RegistrationRequest to Registration/Register through the inherited ApiService POST
 * helper. It returns the HttpResult that wraps a RegistrationResponse, which holds the new
 * business, its user and the tokens.
 */
using PRIVETEC.Shared.Client.Services;
using PRIVETEC.Shared.Models;
using System.Net.Http;

namespace PRIVETEC.BusinessPortal.Shared.Registration;

public class RegistrationService : ApiService
{
	public RegistrationService(HttpClient httpClient)
		: base(httpClient)
	{
	}

	public async Task<HttpResult<RegistrationResponse>> Register(RegistrationRequest request) =>
		await base.PostAsync<RegistrationRequest, RegistrationResponse>(Endpoints.REGISTER, request);

	public static class Endpoints
	{
		private const string CONTROLLER = "Registration";

		public const string REGISTER = $"{CONTROLLER}/Register";
	}
}
