/*
 * Declares a payload-free Fluxor action whose reducer replaces the whole workplace liabilities
 * state with its empty initial value.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase.Actions
{
    #region ResetWorkplaceLiabilitiesStateAction
    public record ResetWorkplaceLiabilitiesStateAction;
    #endregion
}
