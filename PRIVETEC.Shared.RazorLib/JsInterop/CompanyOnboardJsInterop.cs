/*
 * Opens onboarding and integration pages through JavaScript and refreshes the company in the
 * Fluxor store when one of them is closed. Each public launcher saves the business id and an
 * optional close callback in private properties. It then asks one of the injected services for a
 * link and, on success, passes the link's Url and a reference to this instance to a CheckOnboard
 * JavaScript function. JavaScript later calls OnboardClosed through that reference, which runs the
 * saved callback and fetches the company again for the saved business id. The id and callback
 * share one slot, so only the values from the latest launch are used when a close arrives.
 */
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.DTOs.Check.Onboard;
using PRIVETEC.Shared.Client.Payroll.Benefit;
using PRIVETEC.Shared.Client.Payroll.Onboard;
using PRIVETEC.Shared.Client.Payroll.RetirementPlans;
using PRIVETEC.Shared.Client.Payroll.WorkersComp;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Users.LoggedInUserCase;
using Fluxor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Check;
using Microsoft.JSInterop;

namespace PRIVETEC.Shared.RazorLib.JsInterop;

public class CompanyOnboardJsInterop
{
    /// <summary>
    /// Read only to supply a default signer title from the logged-in user when a caller passes
    /// none.
    /// </summary>
    private readonly IState<LoggedInUserState> _loggedInUserState;
    private readonly IDispatcher _dispatcher;
    private readonly IJSRuntime _jsRuntime;

    private readonly IOnboardService _onboardService;
    private readonly IWorkersCompService _workersCompService;
    private readonly IRetirementPlansService _retirementPlansService;
    private readonly IBenefitsProviderService _benefitsProviderService;
    private readonly CompanyQueries _companyQueries;

    public CompanyOnboardJsInterop(
        IState<LoggedInUserState> loggedInUserState,
        IDispatcher dispatcher,
        IJSRuntime jsRuntime,
        
        IOnboardService onboardService,
        IWorkersCompService workersCompService,
        IRetirementPlansService retirementPlansService,
        IBenefitsProviderService benefitsProviderService,
        CompanyQueries companyQueries) 
    {
        _loggedInUserState = loggedInUserState;
        _dispatcher = dispatcher;
        _jsRuntime = jsRuntime;
        _companyQueries = companyQueries;

        _onboardService = onboardService;
        _workersCompService = workersCompService;
        _retirementPlansService = retirementPlansService;
        _benefitsProviderService = benefitsProviderService;
    }
    
    /// <summary>
    /// Every launcher sets this, and OnboardClosed reads it to choose which company to fetch again.
    /// A null id is passed to the query as it is.
    /// </summary>
    private Guid? BusinessPid { get; set; }
    /// <summary>
    /// Each launch replaces this value, so a launch without a callback clears any earlier one.
    /// OnboardClosed skips it when it is null.
    /// </summary>
    private Action? OnboardClosedCallback { get; set; }
    
    /// <summary>
    /// Unlike the setup launchers, this keeps signerTitle as given, even when it is null, and opens
    /// the link with CheckOnboard.onboard instead of CheckOnboard.component. A failed link response
    /// is returned unchanged and no JavaScript runs.
    /// </summary>
    public async Task<HttpResult<CheckOnboardLink>> SelfOnboardCompany(Guid? businessPid, 
        string? signerTitle = null,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;

        var response = await _onboardService.GetCompanyOnboardLink(businessPid, signerTitle);

        if (!response.Succeeded)
            return response;

        // The reference lets JavaScript call the JSInvokable OnboardClosed method on this same
        // instance, so that method sees the BusinessPid and callback just saved.
        var objRef = DotNetObjectReference.Create(this);
        
        // Relies on a successful response carrying Data with a non-null Url; the null-forgiving
        // operators only silence the compiler's warnings.
        await _jsRuntime.InvokeVoidAsync("CheckOnboard.onboard",
            objRef, response.Data!.Url!);
        
        return response;
    }
    
    public async Task<HttpResult<CheckOnboardLink>> BankAccountSetup(Guid? businessPid, 
        string? signerTitle = null,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        // A title passed by the caller wins; otherwise the logged-in user's Title is used, and it
        // stays null if no user is loaded. For example, calling with null while the user's Title
        // is set sends that Title to the service.
        signerTitle ??= _loggedInUserState.Value.LoggedInUser?.Title;

        var response = await _onboardService.GetBankAccountSetupLink(businessPid, signerTitle);

        if (!response.Succeeded)
            return response;

        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    public async Task<HttpResult<CheckOnboardLink>> FilingAuthorization(Guid? businessPid, 
        string? signerTitle = null,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        signerTitle ??= _loggedInUserState.Value.LoggedInUser?.Title;

        var response = await _onboardService.GetFilingAuthorizationLink(businessPid, signerTitle);

        if (!response.Succeeded)
            return response;

        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    public async Task<HttpResult<CheckOnboardLink>> TaxSetup(Guid? businessPid, 
        string? signerTitle = null,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        signerTitle ??= _loggedInUserState.Value.LoggedInUser?.Title;
        
        var response = await _onboardService.GetCompanyTaxSetupLink(businessPid, signerTitle);

        if (!response.Succeeded)
            return response;

        var objRef = DotNetObjectReference.Create(this);
        
        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);
        
        return response;
    }
    
    /// <summary>
    /// Takes no signer title. The link request uses the BusinessPid just saved, which equals
    /// businessPid.
    /// </summary>
    public async Task<HttpResult<CheckOnboardLink>> EmployeeSetup(
        Guid? businessPid,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        var response = await _onboardService.GetCompanyEmployeeSetupLink(BusinessPid);

        if (!response.Succeeded)
            return response;
        
        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    public async Task<HttpResult<CheckOnboardLink>> AccountingIntegration(
        Guid? businessPid,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        var response = await _onboardService.GetCompanyAccountingIntegrationLink(BusinessPid);

        if (!response.Succeeded)
            return response;
        
        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    /// <summary>
    /// This link request takes no business id. businessPid is saved only so OnboardClosed can
    /// refresh that company afterwards, and the retirement and health insurance launchers follow
    /// the same pattern.
    /// </summary>
    public async Task<HttpResult<CheckLink>> WorkersCompIntegration(
        Guid? businessPid,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        var response = await _workersCompService.GetIntegrationLink();

        if (!response.Succeeded)
            return response;
        
        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    public async Task<HttpResult<CheckLink>> RetirementPlansIntegration(
        Guid? businessPid,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        var response = await _retirementPlansService.GetIntegrationLink();

        if (!response.Succeeded)
            return response;
        
        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    public async Task<HttpResult<CheckLink>> HealthInsuranceIntegration(
        Guid? businessPid,
        Action? onboardClosedCallback = null)
    {
        BusinessPid = businessPid;
        OnboardClosedCallback = onboardClosedCallback;
        
        var response = await _benefitsProviderService.GetComponentLink();

        if (!response.Succeeded)
            return response;
        
        var objRef = DotNetObjectReference.Create(this);

        await _jsRuntime.InvokeVoidAsync("CheckOnboard.component",
            objRef, response.Data!.Url!);

        return response;
    }
    
    /// <summary>
    /// JavaScript must call the name given in the attribute. Renaming the C# method keeps it
    /// callable, but changing the attribute string does not.
    /// </summary>
    [JSInvokable("OnboardClosed")]
    public async Task OnboardClosed()
    {
        // The callback is a synchronous Action that runs before the fetch starts, so it sees the
        // store's company state from before the refresh.
        if (OnboardClosedCallback is not null)
            OnboardClosedCallback.Invoke();
        
        // Fetches the company for the business id saved by the most recent launcher; the two false
        // flags are passed as given.
        var fetchCompanyResponse = await _companyQueries.Get(
            BusinessPid,
            false,
            false);

        // Data is dispatched only when the fetch succeeds, so a failed fetch leaves the store's
        // company state as it was.
        if (fetchCompanyResponse.Succeeded)
            _dispatcher.Dispatch(new UpdateCompanyAction(fetchCompanyResponse.Data!));
    }
}
