/*
 * Code-behind for the payroll page that takes company and business state from the Fluxor store and
 * opens the add-payroll drawer when a payroll is started.
 */
using PRIVETEC.Shared.Client.Navigation;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollCase;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Helpers;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.Payroll.Payroll;
using PRIVETEC.Shared.RazorLib.Payroll.Drawers;
using PRIVETEC.Shared.RazorLib.Shared.Navigation;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;

namespace PRIVETEC.Shared.RazorLib.Payroll {
    public partial class PayrollDisplay : ComponentBase {
        /// <summary>
        /// Nothing in this class assigns it, so it must be set before StartPayroll runs.
        /// </summary>
        private AddPayrollDrawer _addPayrollDrawer;

        /// <summary>
        /// Each IState exposes the store's current state through its Value.
        /// </summary>
        [Inject]
        public IState<CompanyState> CompanyState { get; set; }

        [Inject]
        public IState<BusinessState> BusinessState { get; set; }

        /// <summary>
        /// Awaits the drawer's OpenDrawer, so any failure there reaches the caller.
        /// </summary>
        private async Task StartPayroll() {
            await _addPayrollDrawer.OpenDrawer();
        }
    }
}
