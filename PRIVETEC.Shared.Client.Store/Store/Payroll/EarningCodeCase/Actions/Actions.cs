/*
 * Fluxor action records for the earning-code store: one clears it, one picks a single earning
 * code, and one replaces the whole list.
 */
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.EarningCodeCase.Actions
{
    public record ResetEarningCodeStateAction;

    public record SelectEarningCodeAction(PRIVETEC.Shared.Payroll.Earning.EarningCodeDto EarningCode);

    public record UpdateEarningCodesAction(List<PRIVETEC.Shared.Payroll.Earning.EarningCodeDto> EarningCodes);
}
