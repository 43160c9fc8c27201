/*
 * Chooses brand assets and the company name by testing the host in NavigationManager.BaseUri, and
 * caches a whitelabel config fetched from IWhitelabelService. Every branding property re-runs its
 * test on each read, so nothing host-related is stored. The two async methods share
 * WhitelabelConfig. GetWhitelabelConfig fills it only while it is null. GetEmployeePortalBaseUrl
 * reuses it or fetches again when the cached URL is blank. Neither method fetches on a host that
 * contains "norrador.com".
 */
using PRIVETEC.Shared.Client.Whitelabel;
using PRIVETEC.Shared.Partner;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;

namespace PRIVETEC.Shared.RazorLib;

public class BrandingConfig
{
	private NavigationManager _navigationManager;
	private IWhitelabelService _whitelabelService;
	
	/// <summary>
	/// These are relative paths, resolved against the app's base URI.
	/// </summary>
	private const string LOGO_BASE_PATH = "_content/PRIVETEC.Shared.RazorLib/img/logos/";

	private const string FAVICON_BASE_PATH = "_content/PRIVETEC.Shared.RazorLib/";

	public BrandingConfig(
		IConfiguration configuration,
		NavigationManager navigationManager,
		IWhitelabelService whitelabelService)
	{
		_navigationManager = navigationManager;
		_whitelabelService = whitelabelService;
	}

	public string LogoPath
	{
		get
		{
			// Hosts containing "dornelia.com" get that brand's logo; every other host, including
			// unknown ones, falls back to the NorraDor logo.
			return _navigationManager.BaseUri.Contains("dornelia.com", StringComparison.CurrentCultureIgnoreCase)
				? LOGO_BASE_PATH + "dornelia-logo.png"
				: LOGO_BASE_PATH + "norrador-logo.svg";
		}
	}

	/// <summary>
	/// True for any BaseUri that contains "norrador.com", in any letter case. The async methods use
	/// it to skip fetching.
	/// </summary>
	public bool IsNorraDorDomain
	{
		get
		{
			return _navigationManager.BaseUri.Contains("norrador.com",
				StringComparison.InvariantCultureIgnoreCase);
		}
	}

	/// <summary>
	/// Uses the same host test as LogoPath and returns the dark-background variant of each logo.
	/// </summary>
	public string LogoPathDark
	{
		get
		{
			return _navigationManager.BaseUri.Contains("dornelia.com", StringComparison.CurrentCultureIgnoreCase)
				? LOGO_BASE_PATH + "dornelia-logo-dark.png"
				: LOGO_BASE_PATH + "norrador-logo-dark.svg";
		}
	}

	public string FaviconPath
	{
		get
		{
			return _navigationManager.BaseUri.Contains("dornelia.com", StringComparison.CurrentCultureIgnoreCase)
				? FAVICON_BASE_PATH + "dornelia-favicon.png"
				: FAVICON_BASE_PATH + "favicon.svg";
		}
	}

	public string CompanyName
	{
		get
		{
			return _navigationManager.BaseUri.Contains("dornelia.com", StringComparison.CurrentCultureIgnoreCase)
				? "dorneLia"
				: "NorraDor";
		}
	}

	/// <summary>
	/// Stays null until a fetch stores a non-null Data. A caller can also assign it directly.
	/// </summary>
	public IWhitelabelConfig? WhitelabelConfig { get; set; }
	
	/// <summary>
	/// Returns null on the NorraDor domain. A whitespace-only cached URL counts as absent and
	/// triggers a fresh fetch.
	/// </summary>
	public async Task<string?> GetEmployeePortalBaseUrl()
	{
		if (IsNorraDorDomain)
			return null;
		
		if (!string.IsNullOrWhiteSpace(WhitelabelConfig?.EmployeePortalUrl))
			return WhitelabelConfig?.EmployeePortalUrl;

		// Replaces the cached config even when the cached one is non-null but has no URL.
		WhitelabelConfig = (await _whitelabelService.GetWhitelabelConfig()).Data;
		
		return WhitelabelConfig?.EmployeePortalUrl;
	}

	public async Task GetWhitelabelConfig()
	{
		// Once a non-null config is stored, the fetch happens at most once per instance. If Data
		// comes back null, the next call fetches again.
		if (IsNorraDorDomain || WhitelabelConfig is not null)
			return;

		WhitelabelConfig = (await _whitelabelService.GetWhitelabelConfig()).Data;
	}
}
