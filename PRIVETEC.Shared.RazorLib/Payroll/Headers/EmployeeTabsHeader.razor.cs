/*
 * Code-behind for a tab header that counts the employee items on the cascaded payroll with
 * positive gross pay.
 */
using PRIVETEC.Shared.Payroll.Payroll;
using Microsoft.AspNetCore.Components;
using System.Linq;

namespace PRIVETEC.Shared.RazorLib.Payroll.Headers {
    public partial class EmployeeTabsHeader : ComponentBase {
        [CascadingParameter, EditorRequired]
        private PayrollDto Payroll { get; set; }

        /// <summary>
        /// This header filters on gross pay, while the contractor header filters on net pay.
        /// </summary>
        private string EmployeeItems => Payroll.EmployeeItems
            .Count(x => x.GrossPay > 0)
            .ToString();

        /// <summary>
        /// Lets a parent force a re-render after the payroll's items change.
        /// </summary>
        public void RefreshComponent() {
            StateHasChanged();
        }
    }
}
