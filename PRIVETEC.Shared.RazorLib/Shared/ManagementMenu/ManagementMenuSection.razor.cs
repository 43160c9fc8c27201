/*
 * Groups panels under a named heading; each instance registers itself with the cascaded
 * ManagementMenu when initialized, and its per-instance Guid lets the menu ignore a repeated
 * registration.
 */
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Shared.ManagementMenu
{
    public partial class ManagementMenuSection : ComponentBase
    {
        [CascadingParameter, EditorRequired]
        public ManagementMenu ManagementMenu { get; set; }
        [Parameter, EditorRequired]
        public string Section { get; set; } = string.Empty;
        [Parameter, EditorRequired]
        public RenderFragment ChildContent { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        protected override void OnInitialized()
        {
            ManagementMenu.RegisterSection(this);
            base.OnInitialized();
        }
    }
}
