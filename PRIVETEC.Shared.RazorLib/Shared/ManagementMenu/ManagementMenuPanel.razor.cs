/*
 * Describes one panel of the management menu: it supplies menu, header and body fragments,
 * registers with the cascaded menu when initialized, and holds its own Active flag, which the menu
 * flips through ActivatePanel and DeactivatePanel. Status selects both the markup string returned
 * by Icon and the matching color in IconColor.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.ManagementMenu
{
    public partial class ManagementMenuPanel : ComponentBase
    {
        [CascadingParameter, EditorRequired]
        public ManagementMenu ManagementMenu { get; set; }
        [CascadingParameter, EditorRequired]
        public ManagementMenuSection ManagementMenuSection { get; set; }
        [Parameter, EditorRequired]
        public RenderFragment MenuContent { get; set; }
        [Parameter, EditorRequired]
        public RenderFragment HeaderContent { get; set; }
        [Parameter, EditorRequired]
        public RenderFragment PanelContent { get; set; }
        [Parameter]
        public Action ActivateAction { get; set; } = null;
        [Parameter]
        public Action DeactivateAction { get; set; } = null;
        [Parameter]
        public Severity Status { get; set; }
        /// <summary>
        /// The Guid is new for each instance; the menu compares these Ids to skip registering the
        /// same panel twice.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public bool Active { get; set; } = false;

        public string Icon
        {
            get
            {
                // Error, Warning and Info each map to a fixed SVG path string; any other status
                // yields an empty string.
                var icon = Status switch
                {
                    Severity.Error => "<path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 15h-2v-2h2v2zm0-4h-2V7h2v6z\"/>",
                    Severity.Warning => "<path d=\"M1 21h22L12 2 1 21zm12-3h-2v-2h2v2zm0-4h-2v-4h2v4z\"/>",
                    Severity.Info => "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M11 7h2v2h-2zm0 4h2v6h-2zm1-9C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm0 18c-4.41 0-8-3.59-8-8s3.59-8 8-8 8 3.59 8 8-3.59 8-8 8z\"/>",
                    _ => string.Empty
                };

                return icon;
            }
        }

        public Color IconColor
        {
            get
            {
                // This mirrors Icon: the three handled severities get their MudBlazor color, and
                // anything else gets Default.
                var color = Status switch
                {
                    Severity.Error => Color.Error,
                    Severity.Warning => Color.Warning,
                    Severity.Info => Color.Info,
                    _ => Color.Default
                };

                return color;
            }
        }

        protected override void OnInitialized()
        {
            // Registering during initialization means the first panel initialized is activated by
            // the menu, which runs ActivateAction before that panel first renders.
            ManagementMenu.RegisterPanel(this);
            base.OnInitialized();
        }

        public void ActivatePanel()
        {
            Active = true;
            ActivateAction?.Invoke();
        }

        public void DeactivatePanel()
        {
            Active = false;
            DeactivateAction?.Invoke();
        }
    }
}
