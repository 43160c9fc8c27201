/*
 * Checks the shared Fluxor store as the client wires it: stub business-user and billing-statement
 * services record the business each fetch asks for, and a no-op snackbar absorbs the results.
 * ClientServices registers those stubs, then the store's own services, then one AddFluxor.
 * StartStore builds the provider and initializes the store before any test dispatches. Most tests
 * dispatch actions and read IState values or count StateChanged notifications. The tests that
 * build a PortalApiFactory go through the real API and ClientScreens instead of the stubs.
 */
using Fluxor;
using Microsoft.Extensions.DependencyInjection;
using PRIVETEC.BusinessPortal.Shared.Payroll.Benefit;
using PRIVETEC.BusinessPortal.Shared.Payroll.Deduction;
using PRIVETEC.Shared.Billing;
using PRIVETEC.Shared.Client.Billing;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Payroll.Employee;
using PRIVETEC.Shared.Client.Store;
using PRIVETEC.Shared.Client.Store.Queries.Billing;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Benefit;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Deduction;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Employee;
using PRIVETEC.Shared.Client.Store.Queries.Payroll.Payroll;
using PRIVETEC.Shared.Client.Store.Queries.Users;
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase;
using PRIVETEC.Shared.Client.Store.Store.Merchant.RecentBatchesCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using PRIVETEC.Shared.Client.Users;
using PRIVETEC.Shared.Contracts;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.DTOs.Check.Benefit;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Employee;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Merchant.Merchants;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.Account;
using PRIVETEC.Shared.Models.Billing;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Tests.Api;
using PRIVETEC.Tests.BusinessPortalClient;
using Xunit;

namespace PRIVETEC.Tests.SharedClientStore;

public class SharedStoreTests
{
    /// <summary>
    /// Records the business id of the latest GetAll and returns whatever Answer holds at that
    /// moment, so a test can swap Answer between fetches; the other members throw so an unexpected
    /// call fails the test.
    /// </summary>
    private sealed class Users : IBusinessUserService
    {
        public Guid? AskedFor;
        public HttpResult<List<BusinessUserModel>> Answer = new();
        public Task<HttpResult<List<BusinessUserModel>>> GetAll(Guid? businessPId) { AskedFor = businessPId; return Task.FromResult(Answer); }
        public Task<HttpResult<BusinessUserModel>> Add(BusinessUserModel businessUser) => throw new NotSupportedException();
        public Task<HttpResult<BusinessUserModel>> Get(string businessUserId) => throw new NotSupportedException();
        public Task<HttpResult<BusinessUserModel>> Update(BusinessUserModel businessUser) => throw new NotSupportedException();
        public Task<HttpResult> Delete(string businessUserId) => throw new NotSupportedException();
    }

    private sealed class Statements : IBillingStatementService
    {
        /// <summary>
        /// Keeps every requested business id in order, and every answer holds one empty statement;
        /// a state that ends with one statement after two fetches shows each fetch replaced the
        /// list.
        /// </summary>
        public readonly List<Guid?> AskedFor = new();
        public Task<HttpResult<List<BillingStatementModel>>> GetAll(BillingStatementFilter request)
        {
            AskedFor.Add(request.BusinessPId);
            return Task.FromResult(new HttpResult<List<BillingStatementModel>>(new List<BillingStatementModel> { new() }));
        }
        public Task<HttpResult<BillingStatementModel>> Add(BillingStatementModel billingStatement) => throw new NotSupportedException();
        public Task<HttpResult<BillingStatementModel>> Get(Guid? billingStatementPId) => throw new NotSupportedException();
        public Task<HttpResult<BillingStatementModel>> Finalize(Guid? billingStatementPId) => throw new NotSupportedException();
        public Task<HttpResult> Delete(Guid? billingStatementPId) => throw new NotSupportedException();
    }

    /// <summary>
    /// Swallows every result so the queries can report outcomes without any UI.
    /// </summary>
    private sealed class Snackbar : ISnackbarErrorHandler
    {
        public void ShowResult<T>(IHttpResult<T> httpResult, string successMessage = null, bool showSuccess = true) { }
        public void ShowResult(IHttpResult httpResult, string successMessage = null, bool showSuccess = true) { }
    }

    // The store as the client joins it: the store's services, then the host's one AddFluxor.
    private static ServiceCollection ClientServices(Users users, Statements? statements = null)
    {
        var services = new ServiceCollection();
        services.AddSingleton<IBusinessUserService>(users);
        services.AddSingleton<IBillingStatementService>(statements ?? new Statements());
        services.AddSingleton<ISnackbarErrorHandler, Snackbar>();
        services.InjectSharedStoreServices();
        // The only AddFluxor call, scanning both this assembly and the store's assembly for
        // features.
        services.AddFluxor(o => o.ScanAssemblies(typeof(SharedStoreTests).Assembly, typeof(ISharedClientStoreMarker).Assembly));
        return services;
    }

    private static async Task<IServiceProvider> StartStore(Users users, Statements? statements = null)
    {
        var provider = ClientServices(users, statements).BuildServiceProvider();
        // The store is initialized before returning, so every test dispatches to a running store.
        await provider.GetRequiredService<IStore>().InitializeAsync();
        return provider;
    }

    [Fact]
    public void The_store_services_leave_Fluxor_to_the_host_so_one_store_is_registered()
    {
        // Exactly one IStore descriptor must come out of the whole registration, the one from the
        // host's AddFluxor.
        Assert.Single(ClientServices(new Users()), d => d.ServiceType == typeof(IStore));
    }

    [Fact]
    public async Task Business_users_of_the_selected_business_reach_the_store_and_a_failed_fetch_keeps_them()
    {
        var users = new Users();
        var provider = await StartStore(users);
        var business = new BusinessModel { PublicId = Guid.NewGuid() };
        // The business is selected before the query runs, so the query reads its PublicId from the
        // state.
        provider.GetRequiredService<IDispatcher>().Dispatch(new SelectBusinessAction(business));
        var ann = new BusinessUserModel { Id = "1", FirstName = "Ann" };
        users.Answer = new HttpResult<List<BusinessUserModel>>(new List<BusinessUserModel> { ann });
        var queries = provider.GetRequiredService<BusinessUserQueries>();

        await queries.GetAll();
        // The second answer is a failure; the state must still hold the list from the first fetch.
        users.Answer = new HttpResult<List<BusinessUserModel>>(new HttpError("down"));
        await queries.GetAll();

        // AskedFor holds only the latest call's id; both calls ran with the same selection.
        Assert.Equal(business.PublicId, users.AskedFor);
        Assert.Equal(new[] { ann }, provider.GetRequiredService<IState<BusinessUserState>>().Value.BusinessUsers);
    }

    [Fact]
    public async Task Updating_a_business_user_replaces_it_in_the_list_and_refreshes_only_a_matching_selection()
    {
        var provider = await StartStore(new Users());
        var dispatcher = provider.GetRequiredService<IDispatcher>();
        var state = provider.GetRequiredService<IState<BusinessUserState>>();
        var ann = new BusinessUserModel { Id = "1", FirstName = "Ann" };
        var bob = new BusinessUserModel { Id = "2", FirstName = "Bob" };

        dispatcher.Dispatch(new UpdateBusinessUsersAction(new List<BusinessUserModel> { ann, bob }));
        dispatcher.Dispatch(new SelectBusinessUserAction(ann));
        var annRenamed = new BusinessUserModel { Id = "1", FirstName = "Anna" };
        // The update carries the selected user's Id, so it also replaces the selection, as the
        // Same check shows.
        dispatcher.Dispatch(new UpdateBusinessUserAction(annRenamed));
        Assert.Same(annRenamed, state.Value.SelectedBusinessUser);

        var bobRenamed = new BusinessUserModel { Id = "2", FirstName = "Robert" };
        // This Id is not the selected user's, so only its list entry changes; the list keeps its
        // order and the selection stays the renamed first user.
        dispatcher.Dispatch(new UpdateBusinessUserAction(bobRenamed));

        Assert.Equal(new[] { "Anna", "Robert" }, state.Value.BusinessUsers.Select(u => u.FirstName));
        Assert.Same(annRenamed, state.Value.SelectedBusinessUser);
    }

    /// <summary>
    /// A new merchant list, an edited merchant and new recent batches each reach the store's
    /// subscribers.
    /// </summary>
    [Fact]
    public async Task Merchant_and_recent_batch_updates_are_told_to_the_states_subscribers()
    {
        var provider = await StartStore(new Users());
        var dispatcher = provider.GetRequiredService<IDispatcher>();
        var merchants = provider.GetRequiredService<IState<MerchantState>>();
        var batches = provider.GetRequiredService<IState<RecentBatchesState>>();
        // One counter for both states: three dispatches giving 3 means each action notified its
        // state's subscribers once.
        var told = 0;
        merchants.StateChanged += (_, _) => told++;
        batches.StateChanged += (_, _) => told++;
        var merchant = new MerchantDto { PublicId = Guid.NewGuid(), Mid = "8010000001" };
        // Same PublicId with a different Mid, so the update must replace the listed merchant
        // rather than add a second one.
        var edited = new MerchantDto { PublicId = merchant.PublicId, Mid = "8010000002" };

        dispatcher.Dispatch(new UpdateMerchantsAction(new List<MerchantDto> { merchant }));
        dispatcher.Dispatch(new UpdateMerchantAction(edited));
        dispatcher.Dispatch(new UpdateBatchesAction(new List<BatchModel> { new() }));

        Assert.Equal(3, told);
        Assert.Same(edited, Assert.Single(merchants.Value.Merchants));
        Assert.Single(batches.Value.Batches);
    }

    /// <summary>
    /// Selecting a merchant terminal reaches the store's subscribers, so the pickers and layouts
    /// that show the selection redraw.
    /// </summary>
    [Fact]
    public async Task A_selected_merchant_terminal_is_told_to_the_states_subscribers()
    {
        var provider = await StartStore(new Users());
        var terminals = provider.GetRequiredService<IState<MerchantTerminalState>>();
        var told = 0;
        terminals.StateChanged += (_, _) => told++;
        var terminal = new MerchantTerminal { PublicId = Guid.NewGuid() };

        provider.GetRequiredService<IDispatcher>().Dispatch(new SelectMerchantTerminalAction(terminal));

        // Exactly one notification for the one selection.
        Assert.Equal(1, told);
        Assert.Same(terminal, terminals.Value.SelectedMerchantTerminal);
    }

    /// <summary>
    /// Deleting a processed payroll other than the chosen one keeps the chosen payroll; deleting the
    /// chosen payroll's own clears it.
    /// </summary>
    [Fact]
    public async Task Deleting_another_processed_payroll_keeps_the_chosen_payroll()
    {
        var provider = await StartStore(new Users());
        var dispatcher = provider.GetRequiredService<IDispatcher>();
        var state = provider.GetRequiredService<IState<PayrollState>>();
        var chosen = new PayrollDto { CheckPayrollId = "pay_chosen" };
        // This update also makes the payroll the selected one, which the first deletion must leave
        // in place.
        dispatcher.Dispatch(new UpdatePayrollAction(chosen));

        dispatcher.Dispatch(new DeletePayrollAction("pay_other"));
        Assert.Same(chosen, state.Value.SelectedPayroll);

        // Deletion is matched on CheckPayrollId, so only the selected payroll's own id clears the
        // selection.
        dispatcher.Dispatch(new DeletePayrollAction("pay_chosen"));
        Assert.Null(state.Value.SelectedPayroll);
    }

    [Fact]
    public async Task Billing_statements_are_asked_for_whichever_business_is_selected_at_each_fetch()
    {
        var statements = new Statements();
        var provider = await StartStore(new Users(), statements);
        var dispatcher = provider.GetRequiredService<IDispatcher>();
        var queries = provider.GetRequiredService<BillingStatementQueries>();
        var first = new BusinessModel { PublicId = Guid.NewGuid() };
        var second = new BusinessModel { PublicId = Guid.NewGuid() };

        dispatcher.Dispatch(new SelectBusinessAction(first));
        await queries.GetAll();
        // The selection changes between fetches, so the second request must carry the second
        // business rather than a value kept from the first fetch.
        dispatcher.Dispatch(new SelectBusinessAction(second));
        await queries.GetAll();

        Assert.Equal(new[] { first.PublicId, second.PublicId }, statements.AskedFor);
        // Two fetches of one statement each leave a single statement, so each fetch replaced the
        // list.
        Assert.Single(provider.GetRequiredService<IState<BillingStatementState>>().Value.BillingStatements!);
    }

    /// <summary>
    /// Payrolls fetched through the stored filter are asked for the company of the business selected
    /// at that fetch, as after one user signs out and another signs in.
    /// </summary>
    [Fact]
    public async Task Payrolls_are_asked_for_the_company_of_whichever_business_is_selected_at_each_fetch()
    {
        using var api = new PortalApiFactory();
        await using var screens = new ClientScreens(await api.SignedIn("payrolls@example.com"), AuthRole.Admin);
        var dispatcher = screens.Service<IDispatcher>();
        var queries = screens.Service<PayrollQueries>();
        var asked = new List<string>();

        foreach (var company in new[] { "com_first", "com_second" })
        {
            // Each pass selects a new business with its own CheckCompanyId, as a new sign-in
            // would.
            dispatcher.Dispatch(new SelectBusinessAction(new BusinessModel { PublicId = Guid.NewGuid(), CheckCompanyId = company }));
            await queries.GetAll();
            // The stored request is read after each fetch to show which company that fetch asked
            // for.
            asked.Add(screens.Service<IState<PayrollState>>().Value.GetAllPayrollsRequest.CompanyId);
        }

        Assert.Equal(new[] { "com_first", "com_second" }, asked);
    }

    /// <summary>
    /// An employee's benefits and deductions fetched while another employee is selected go onto that
    /// employee in the list; the selected employee keeps its own.
    /// </summary>
    [Fact]
    public async Task Benefits_and_deductions_fetched_for_another_employee_leave_the_selected_employee_as_it_was()
    {
        using var api = new PortalApiFactory();
        var http = await api.SignedIn("deductions@example.com");
        var employees = new EmployeeService(http);
        var grace = (await employees.Add(new EmployeeDto { FirstName = "Grace", LastName = "Hopper", Email = "grace@example.com" })).Data;
        var alan = (await employees.Add(new EmployeeDto { FirstName = "Alan", LastName = "Turing", Email = "alan@example.com" })).Data;
        // The deduction and benefit are added through the API for the second employee only, before
        // the client store exists.
        await new EmployeeDeductionService(http).Add(new CheckDeduction { Employee = alan.CheckEmployeeId, Description = "Uniform", SerializedType = CheckDeductionType.Miscellaneous, Miscellaneous = new() { Amount = 20, TotalAmount = 200 } });
        await new EmployeeBenefitService(http).Create(new CheckBenefit { Employee = alan.CheckEmployeeId, Description = "Dental", EmployeePeriodAmount = 5 });
        await using var screens = new ClientScreens(http, AuthRole.Admin);
        var state = screens.Service<IState<EmployeeState>>();
        // Loading the list first lets the selection below use the state's own instance of the
        // first employee.
        await screens.Service<EmployeeQueries>().GetAll();
        screens.Service<IDispatcher>().Dispatch(new SelectEmployeeAction(state.Value.Employees.Single(e => e.PublicId == grace.PublicId)));

        // Both fetches name the second employee while the first one is selected.
        await screens.Service<DeductionQueries>().GetAllByEmployee(alan.PublicId);
        await screens.Service<EmployeeBenefitQueries>().GetAllByEmployee(alan.PublicId);

        Assert.Equal(grace.PublicId, state.Value.SelectedEmployee.PublicId);
        // A null list counts as empty here.
        Assert.Empty(state.Value.SelectedEmployee.MiscellaneousDeductions ?? []);
        Assert.Empty(state.Value.SelectedEmployee.Benefits ?? []);
        // The second employee's list entry must have received both the deduction and the benefit.
        var listed = state.Value.Employees.Single(e => e.PublicId == alan.PublicId);
        Assert.Equal("Uniform", Assert.Single(listed.MiscellaneousDeductions!).Description);
        Assert.Equal("Dental", Assert.Single(listed.Benefits!).Description);
    }
}
