/*
 * Coordinates a management menu whose sections and panels register themselves here while
 * initializing; it keeps their lists, tracks which panel is active and re-renders after each
 * change.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.ManagementMenu
{
    public partial class ManagementMenu : ComponentBase
    {
        [Parameter, EditorRequired] public RenderFragment ChildContent { get; set; } = null!;
        [Parameter] public string Class { get; set; } = string.Empty;

        private List<ManagementMenuSection> Sections { get; set; } = [];
        private List<ManagementMenuPanel> Panels { get; set; } = [];

        public void RegisterSection(ManagementMenuSection section)
        {
            // Ids are fresh Guids per section instance, so this check only skips the same instance
            // registering twice.
            if (Sections.Any(x => x.Id == section.Id))
                return;

            Sections.Add(section);
            StateHasChanged();
        }

        public void RegisterPanel(ManagementMenuPanel panel)
        {
            // The first panel to register is activated directly, so the menu starts with one open
            // panel before any click.
            if (!Panels.Any())
            {
                panel.ActivatePanel();
            }

            if (Panels.Any(x => x.Id == panel.Id))
                return;

            Panels.Add(panel);
            StateHasChanged();
        }

        public void ActivatePanel(ManagementMenuPanel panelToActivate)
        {
            if (panelToActivate.Active)
                return;

            // Other active panels are deactivated first, so switching through this method leaves
            // exactly one active panel.
            foreach (var managementMenuPanel in Panels)
            {
                if (managementMenuPanel.Active && managementMenuPanel.Id != panelToActivate.Id)
                {
                    managementMenuPanel.DeactivatePanel();
                }
            }

            panelToActivate.ActivatePanel();

            StateHasChanged();
        }

        public void DeactivatePanel(ManagementMenuPanel panel)
        {
            if (!panel.Active) return;
            panel.DeactivatePanel();
            StateHasChanged();
        }

        private Color MenuButtonColor(ManagementMenuPanel panel)
        {
            // Active panels get Primary; all others get Default.
            var color = Color.Default;

            if (panel.Active)
                color = Color.Primary;

            return color;
        }
    }
}
