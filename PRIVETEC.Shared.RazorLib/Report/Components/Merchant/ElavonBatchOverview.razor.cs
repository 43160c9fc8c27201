/*
 * Blazor component code-behind whose one required parameter is a batch model supplied by the
 * parent.
 */
using PRIVETEC.Shared.DTOs;

using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Report.Components.Merchant
{
    public partial class ElavonBatchOverview : ComponentBase
    {

        /// <summary>
        /// EditorRequired only warns at build time; if omitted, Batch stays null at runtime.
        /// </summary>
        [Parameter]
        [EditorRequired]
        public BatchModel Batch { get; set; } = default!;
    }
}
