/*
 * Holds the workplace liabilities slice of a Fluxor store: the chosen workplace, the workplace
 * list and the payroll list. All three are nullable and start empty. Reducers build replacements
 * through the constructor, and ResetState hands back the same empty value that GetInitialState
 * gives Fluxor.
 */
using PRIVETEC.Shared.DTOs.Check.Payroll;
using PRIVETEC.Shared.DTOs.Garridex.Payroll.Workplace;
using Fluxor;
using System.Collections.Generic;

namespace PRIVETEC.Shared.Client.Store.Store.PayrollReports.WorkplaceLiabilitiesReportCase
{
    public class WorkplaceLiabilitiesState(
        WorkplaceDto? selectedWorkplace = null,
        List<WorkplaceDto>? workplaces = null,
        List<CheckPayroll>? payrolls = null) : Feature<WorkplaceLiabilitiesState>
    {
        public WorkplaceDto? SelectedWorkplace { get; set; } = selectedWorkplace;
        public List<WorkplaceDto>? Workplaces { get; set; } = workplaces;
        public List<CheckPayroll>? Payrolls { get; set; } = payrolls;

        /// <summary>
        /// Name Fluxor reports for this feature.
        /// </summary>
        public override string GetName()
        {
            return "Workplace Liabilities State";
        }

        protected override WorkplaceLiabilitiesState GetInitialState()
        {
            // All three fields start null, so consumers must handle a missing list as well as an
            // empty one.
            return new WorkplaceLiabilitiesState(null, null, null);
        }

        public WorkplaceLiabilitiesState ResetState()
        {
            // Returns a new object on each call; nothing from the current instance is read or
            // kept.
            var newState = GetInitialState();
            return newState;
        }
    }
}
