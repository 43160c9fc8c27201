/*
 * Blazor component code that takes one recurring payment from its parent as a required parameter.
 */
using PRIVETEC.Shared.Merchant.Recurring;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Recurring.Components
{
    public partial class RecurringDetails : ComponentBase
    {
        /// <summary>
        /// EditorRequired only warns at build time; Payment stays null if a parent omits it.
        /// </summary>
        [Parameter, EditorRequired]
        public RecurringPayment Payment { get; set; } = null!;
    }
}
