/*
 * Switches the active business and clears the states tied to the previous one. Select first
 * dispatches the new selection, then clears the selected customer and terminal through their own
 * selectors. It then dispatches a reset for each business-scoped feature state across users,
 * billing, pricing, payroll, payroll reports, timekeeping and merchant data. Dispatching
 * SelectBusinessAction alone would skip all of these resets. Select is virtual and Dispatcher is
 * protected, so a subclass can extend the switch.
 */
using PRIVETEC.Shared.Client.Store.Store.Billing.BillingStatementCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.BatchesReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.CustomerCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.ElavonBatchCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantAnalyticsCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.MerchantTerminalCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Merchant.TransactionsReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ChildSupportDeductionCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.ContractorCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DepartmentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.DocumentCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeBenefitCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.EmployeeCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.MiscellaneousDeductionCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayScheduleCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.UpcomingPayrollCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Payroll.WorkplaceCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.EmployeeEarningsReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.MonthlyPayrollReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimecardCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.EmployeeTimesheetCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Timekeeping.TimekeepingSettingsCase.Actions;
using PRIVETEC.Shared.Client.Store.Store.Users.BusinessUserCase.Actions;
using Fluxor;
using BusinessModel = PRIVETEC.Shared.Models.General.BusinessModel;

namespace PRIVETEC.Shared.Client.Store.Selectors;

/// <summary>
/// Depends on CustomerSelector and TerminalSelector so that clearing a customer or terminal runs
/// their own reset sequences instead of repeating them here.
/// </summary>
public class BusinessSelector(IDispatcher dispatcher
    , CustomerSelector customerSelector
    , TerminalSelector terminalSelector)
{
    protected readonly IDispatcher Dispatcher = dispatcher;
    private readonly CustomerSelector _customerSelector = customerSelector;
    private readonly TerminalSelector _terminalSelector = terminalSelector;

    /// <summary>
    /// A null business is dispatched as the selection like any other value, and every reset below
    /// still runs.
    /// </summary>
    public virtual void Select(BusinessModel? business)
    {
        Dispatcher.Dispatch(new SelectBusinessAction(business));
        // Clearing the customer dispatches ResetCustomerStateAction and then SelectCustomerAction
        // with null.
        _customerSelector.Select(null);
        // The terminal passed is null, so TerminalSelector's early return cannot trigger. Its
        // selection is cleared, and its invoice, customer, installment, recurring payment and
        // transaction resets all run.
        _terminalSelector.Select(null);
        // From here on, each business-scoped feature gets its reset action, dispatched in this
        // order after the selection and after the customer and terminal are cleared.
        Dispatcher.Dispatch(new ResetBusinessUserStateAction());
        Dispatcher.Dispatch(new ResetBillingStatementStateAction());
        // This type is fully qualified because the pricing actions namespace is not imported
        // above.
        Dispatcher.Dispatch(new Store.Pricing.BusinessPricingCase.Actions.ResetBusinessPricingStateAction());
        Dispatcher.Dispatch(new ResetChildSupportDeductionStateAction());
        Dispatcher.Dispatch(new ResetCompanyBenefitStateAction());
        Dispatcher.Dispatch(new ResetCompanyStateAction());
        Dispatcher.Dispatch(new ResetContractorStateAction());
        Dispatcher.Dispatch(new ResetDepartmentStateAction());
        Dispatcher.Dispatch(new ResetDocumentStateAction());
        Dispatcher.Dispatch(new ResetEarningCodeStateAction());
        Dispatcher.Dispatch(new ResetEmployeeBenefitStateAction());
        Dispatcher.Dispatch(new ResetEmployeeStateAction());
        Dispatcher.Dispatch(new ResetMiscellaneousDeductionStateAction());
        Dispatcher.Dispatch(new ResetPayrollStateAction());
        Dispatcher.Dispatch(new ResetPayrollQuestionnaireStateAction());
        Dispatcher.Dispatch(new ResetPayrollReportStateAction());
        Dispatcher.Dispatch(new ResetPayScheduleStateAction());
        Dispatcher.Dispatch(new ResetUpcomingPayrollStateAction());
        Dispatcher.Dispatch(new ResetWorkplaceStateAction());
        Dispatcher.Dispatch(new ResetWorkplaceLiabilitiesStateAction());
        Dispatcher.Dispatch(new ResetEmployeeEarningsStateAction());
        Dispatcher.Dispatch(new ResetMonthlyPayrollStateAction());
        Dispatcher.Dispatch(new ResetEmployeeTimecardStateAction());
        Dispatcher.Dispatch(new ResetEmployeeTimesheetStateAction());
        Dispatcher.Dispatch(new ResetTimekeepingSettingsStateAction());
        Dispatcher.Dispatch(new ResetBatchesReportStateAction());
        Dispatcher.Dispatch(new ResetElavonBatchStateAction());
        Dispatcher.Dispatch(new ResetTransactionsReportStateAction());
        Dispatcher.Dispatch(new ResetMerchantAnalyticsStateAction());
        // Customer state was already reset by both selector calls above. Its reset is dispatched
        // once more here, alongside the merchant resets.
        Dispatcher.Dispatch(new ResetCustomerStateAction());
        Dispatcher.Dispatch(new ResetMerchantStateAction());
        Dispatcher.Dispatch(new ResetMerchantTerminalStateAction());
    }
}
