/*
 * Shows the company from Fluxor state either read-only or in an edit form, toggled by a switch in
 * the panel header. Editing works on a copy of the stored company, so the form changes only that
 * copy until Update sends it through CompanyCommands. Whether a copy exists is the edit-mode flag
 * itself. A loading overlay covers the panel while an update is running.
 */
using System;
using System.Threading.Tasks;
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Company;
using PRIVETEC.Shared.Client.Store.Store.Payroll.CompanyCase;
using PRIVETEC.Shared.DTOs.Check.Company;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using PRIVETEC.Shared.RazorLib.Company.Components;
using PRIVETEC.Shared.RazorLib.Company.Forms;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.CheckComponents;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.ManagementMenu;

namespace PRIVETEC.Shared.RazorLib.Company.Menu;

public class CompanyInformationPanel : FluxorComponent
{
    [Inject]
    public IState<CompanyState> CompanyState { get; set; } = null!;
    [Inject]
    public CompanyCommands CompanyCommands { get; set; } = null!;

    #region Properties

    private CheckCompany? Company => CompanyState.Value.Company;
    /// <summary>
    /// Working copy bound to the form; it is non-null exactly while edit mode is on.
    /// </summary>
    private CheckCompany? CompanyCopy { get; set; }

    private bool LoadOverlay { get; set; }
    
    /// <summary>
    /// Turning edit mode on takes a fresh copy of the stored company, and turning it off throws the
    /// copy and any unsaved edits away. With no company loaded, Company?.Copy() yields null, so
    /// setting true leaves EditMode false.
    /// </summary>
    private bool EditMode
    {
        get => CompanyCopy is not null;
        set => CompanyCopy = value 
            ? Company?.Copy()
            : null;
    }
    
    #endregion

    #region Events

    /// <summary>
    /// Submits the working copy. On success it replaces the copy with a new copy of what the store
    /// now holds, so the form shows those values. On failure the copy is kept, so the user's edits
    /// stay in the form.
    /// </summary>
    private async Task Update()
    {
        // Guards against a submit after edit mode was switched off.
        if (CompanyCopy is null) return;

        LoadOverlay = true;
        // Renders before the await so the overlay is visible while the command runs.
        StateHasChanged();
        
        var result = await CompanyCommands.Update(CompanyCopy, true, true);
        if (result.Succeeded)
            CompanyCopy = CompanyState.Value.Company?.Copy();
        
        LoadOverlay = false;
        StateHasChanged();
    }

    #endregion

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<ManagementMenuPanel>(0);
        builder.AddComponentParameter(1, "MenuContent", (RenderFragment)(menu =>
            menu.AddMarkupContent(2, "\n        Company Information\n    ")));
        builder.AddComponentParameter(3, "HeaderContent", (RenderFragment)(header =>
        {
            header.OpenElement(4, "div");
            header.AddAttribute(5, "class", "d-flex gap-4");
            header.AddMarkupContent(6, "\n            Update company information.\n            ");
            header.OpenComponent<MudSpacer>(7);
            header.CloseComponent();
            header.AddMarkupContent(8, "\n            ");
            header.OpenComponent<MudSwitch<bool>>(9);
            header.AddComponentParameter(10, "Color", Color.Info);
            header.AddComponentParameter(11, "Value", EditMode);
            // Created with this component as the receiver, so Blazor re-renders the panel after
            // the switch flips, which swaps between form and details.
            header.AddComponentParameter(12, "ValueChanged",
                EventCallback.Factory.Create<bool>(this, value => EditMode = value));
            header.AddComponentParameter(13, "ChildContent", (RenderFragment)(label =>
                label.AddMarkupContent(14, "\n                Edit Mode\n            ")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.AddComponentParameter(15, "PanelContent", (RenderFragment)(panel =>
        {
            panel.OpenElement(16, "div");
            panel.AddAttribute(17, "class", "d-flex flex-column flex-grow-1 gap-10");
            // A missing company shows ObjectNotFound even if a working copy is still held from
            // earlier.
            if (Company is not null)
            {
                if (EditMode)
                {
                    panel.OpenComponent<CompanyForm>(18);
                    // The form gets the copy, never the store's object, so its edits do not reach
                    // state until Update succeeds.
                    panel.AddComponentParameter(19, "Company", CompanyCopy);
                    panel.AddComponentParameter(20, "OnSubmitAsync", (Func<Task>)Update);
                    panel.AddComponentParameter(21, "ButtonText", "Update Company");
                    panel.CloseComponent();
                }
                else
                {
                    panel.OpenComponent<CompanyDetails>(22);
                    panel.AddComponentParameter(23, "Company", Company);
                    panel.CloseComponent();
                }
            }
            else
            {
                panel.OpenComponent<ObjectNotFound>(24);
                panel.AddComponentParameter(25, "ObjectName", "Company");
                panel.CloseComponent();
            }
            panel.CloseElement();
            panel.AddMarkupContent(26, "\n\n        ");
            // Placed after the content div, not inside it. It is driven only by LoadOverlay.
            panel.OpenComponent<LoadingOverlay>(27);
            panel.AddComponentParameter(28, "Loading", LoadOverlay);
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion
}
