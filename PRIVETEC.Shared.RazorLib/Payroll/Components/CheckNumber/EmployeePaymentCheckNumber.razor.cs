/*
 * Lets a user edit a payroll item's paper check number in place and save it through the payroll
 * item commands. Edit mode exists only as a pending update request, which the save method sends
 * and clears on success.
 */
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Models.Payroll;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.Requests.Payroll;
using Microsoft.AspNetCore.Components;
using PRIVETEC.Shared.DTOs.Check.Payroll;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Payroll.Components.CheckNumber
{
    public partial class EmployeePaymentCheckNumber : ComponentBase
    {
        [Inject] public Client.Store.Commands.Payroll.Payroll.PayrollItemCommands PayrollItemCommands { get; set; } = default!;

        [Parameter, EditorRequired] public CheckPayrollItem PayrollItem { get; set; } = default!;
        [Parameter, EditorRequired] public bool AllowUpdate { get; set; }

        private UpdatePayrollItemCheckNumberRequest? Request { get; set; }

        private bool LoadOverlay { get; set; }

        /// <summary>
        /// Setting true copies the item's current id and check number into a new request, so edits
        /// change the copy and not the item. Setting false drops the request and any unsaved edit.
        /// </summary>
        private bool EditMode
        {
            get => Request != null;
            set => Request = value
                ? new UpdatePayrollItemCheckNumberRequest(PayrollItem?.Id, PayrollItem?.PaperCheckNumber)
                : null;
        }

        private async Task UpdateCheckNumber()
        {
            if (Request == null) return;

            LoadOverlay = true;
            var response = await PayrollItemCommands.UpdateCheckNumber(Request, true, true);
            // On failure the request is kept, so the editor stays open with the entered value for
            // another try.
            if (response.Succeeded)
            {
                // The local item changes only after the command succeeds, so the shown number
                // matches what was saved.
                PayrollItem.PaperCheckNumber = Request?.CheckNumber;
                EditMode = false;
            }
            LoadOverlay = false;

            StateHasChanged();
        }
    }
}
