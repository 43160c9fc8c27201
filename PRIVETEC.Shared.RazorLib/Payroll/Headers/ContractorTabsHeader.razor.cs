/*
 * Code-behind for a tab header that counts the contractor items on the cascaded payroll with
 * positive net pay.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Payroll.Headers {
    public partial class ContractorTabsHeader : ComponentBase {
        [CascadingParameter, EditorRequired]
        private PayrollDto Payroll { get; set; }

        /// <summary>
        /// Items with zero or negative net pay are excluded.
        /// </summary>
        private string ContractorItems => Payroll.ContractorItems
            .Count(x => x.NetPay > 0)
            .ToString();

        /// <summary>
        /// Lets a parent force a re-render so the count reflects edits to the payroll's items.
        /// </summary>
        public void RefreshComponent() {
            StateHasChanged();
        }
    }
}
