/*
 * Code-behind exposing the user and business models that the profile view renders, plus the
 * MudBlazor dialog service.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Models.General;

namespace PRIVETEC.BusinessPortal.Client.Shared.Components
{
    public partial class ProfileOverview : ComponentBase
    {
        /// <summary>
        /// Supplied by dependency injection rather than by the parent component.
        /// </summary>
        [Inject]
        public IDialogService Dialog { get; set; }
        [Parameter]
        public User User { get; set; }
        [Parameter]
        public BusinessModel Business { get; set; }
    }
}
