/*
 * Code-behind that only declares the two parameters a not-found display receives.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components
{
    public partial class ObjectNotFound : ComponentBase
    {
        [Parameter]
        public string ObjectName { get; set; }
        /// <summary>
        /// Nullable, so callers may leave it unset.
        /// </summary>
        [Parameter]
        public Typo? Typo { get; set; }
    }
}
