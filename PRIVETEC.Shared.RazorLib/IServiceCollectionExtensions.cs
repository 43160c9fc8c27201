/*
 * Registers the library's UI services on an IServiceCollection. These are MudBlazor services,
 * browser local and session storage, the error and transaction-response handlers, the JavaScript
 * interop wrappers and BrandingConfig. Every type the library registers here is transient.
 */
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.RazorLib.Handlers;
using PRIVETEC.Shared.RazorLib.JsInterop;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;

namespace PRIVETEC.Shared.RazorLib;

public static class IServiceCollectionExtensions
{
	public static void InjectSharedRazorLibServices(
		this IServiceCollection services)
	{
		services.AddMudServices();
		services.AddBlazoredLocalStorage();
		services.AddBlazoredSessionStorage();
		
		// Transient means each resolution creates a new instance, so state held in one of these
		// objects is never shared between consumers.
		services.AddTransient<ISnackbarErrorHandler, SnackbarErrorHandler>();
		services.AddTransient<ITransactionResponseHandler, TransactionResponseHandler>();
		
		services.AddTransient<IDownloaderInterop, DownloaderInterop>();
		services.AddTransient<INavigationInterop, NavigationInterop>();
		services.AddTransient<CompanyOnboardJsInterop>();
		services.AddTransient<ContractorOnboardJsInterop>();
		services.AddTransient<EmployeeOnboardJsInterop>();
		services.AddTransient<LocalStorageInterop>();
		services.AddTransient<SessionStorageInterop>();
		services.AddTransient<UpscopeInterop>();
		services.AddTransient<LightboxCreditCardSaleInterop>();
		services.AddTransient<LightboxPreauthorizationInterop>();
		services.AddTransient<LightboxInvoiceInterop>();
		services.AddTransient<LightboxRecurringPaymentInterop>();
		services.AddTransient<LightboxInstallmentPaymentInterop>();
		services.AddTransient<LightboxStoredCardInterop>();
		// Because BrandingConfig is transient, each injected instance keeps its own
		// WhitelabelConfig cache. Two components that inject it each fetch separately.
		services.AddTransient<BrandingConfig>();
	}
}
