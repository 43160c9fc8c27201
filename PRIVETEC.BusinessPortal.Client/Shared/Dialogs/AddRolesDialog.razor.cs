/*
 * Shows a dialog of selectable chips for the roles an employee does not yet have, and hands the
 * chosen roles to a callback the caller supplies. OnParametersSet derives AvailableRoles from
 * Roles and EmployeeRoles, and the render tree turns each one into a chip whose Text is the enum
 * name and whose label is its description. Chip selections flow back into SelectedChips through
 * SelectedValuesChanged. Submit parses those names back to AuthRole values, awaits AddRole, then
 * closes the cascaded dialog instance.
 */
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models;
using PRIVETEC.Shared.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PRIVETEC.BusinessPortal.Client.Shared.Dialogs;

public class AddRolesDialog : ComponentBase
{
    /// <summary>
    /// Cascaded from the enclosing MudBlazor dialog; Submit uses it to close with a result.
    /// </summary>
    [CascadingParameter]
    MudDialogInstance MudDialog { get; set; }

    /// <summary>
    /// Must be supplied, because Submit awaits it with the employee and the parsed roles before the
    /// dialog closes.
    /// </summary>
    [Parameter]
    public Func<User, List<AuthRole>, Task> AddRole { get; set; }

    [Parameter]
    public List<AuthRole> Roles { get; set; }

    [Parameter]
    public List<AuthRole> EmployeeRoles { get; set; }

    [Parameter]
    public User Employee { get; set; }

    public List<AuthRole> AvailableRoles { get; set; }

    public IReadOnlyCollection<string> SelectedChips { get; set; }

    protected override void OnParametersSet()
    {
        // Keeps each role in Roles that no entry of EmployeeRoles equals, in Roles order: Roles
        // [A, B, C] with EmployeeRoles [B] gives [A, C]. Both lists must be non-null, and a role
        // duplicated in Roles stays duplicated here.
        AvailableRoles = Roles.Where(r => EmployeeRoles.All(er => er != r)).ToList();
    }

    public async Task Submit()
    {
        // Chip Text holds the enum name from role.ToString(), so parsing it back gives the role;
        // chips with other text would fail to parse. SelectedChips stays null until the user
        // selects something, which adds no role.
        var selectedRoles = (SelectedChips ?? []).Select(x => Enum.Parse(typeof(AuthRole), x)).Cast<AuthRole>().ToList();
        // If the callback throws, the close below is skipped and the dialog stays open.
        await AddRole(Employee, selectedRoles);
        // Closes with Ok(true) whether or not any role was chosen.
        MudDialog.Close(DialogResult.Ok(true));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudContainer>(2);
            content.AddComponentParameter(3, "Class", "pl-0 pr-3");
            content.AddComponentParameter(4, "Style", "height: 100%; max-height: 75vh; overflow-y: scroll;");
            content.AddAttribute(5, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MudElement>(6);
                container.AddComponentParameter(7, "Class", "py-10");
                container.AddAttribute(8, "ChildContent", (RenderFragment)(element =>
                {
                    // Nothing renders until OnParametersSet has filled AvailableRoles.
                    if (AvailableRoles == null)
                        return;

                    element.OpenComponent<MudChipSet<string>>(9);
                    element.AddComponentParameter(10, "CheckMark", true);
                    element.AddComponentParameter(11, "SelectionMode", SelectionMode.MultiSelection);
                    element.AddComponentParameter(12, "SelectedValues", SelectedChips);
                    element.AddComponentParameter(13, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<string>>(this, chips => SelectedChips = chips));
                    element.AddAttribute(14, "ChildContent", (RenderFragment)(chipSet =>
                    {
                        // Except drops the enum's zero value and, being a set operation, also
                        // collapses duplicate roles to one chip each.
                        foreach (var role in AvailableRoles.Except(new List<AuthRole> { default(AuthRole) }))
                        {
                            chipSet.OpenComponent<MudChip<string>>(15);
                            chipSet.AddComponentParameter(16, "Color", Color.Default);
                            chipSet.AddComponentParameter(17, "Label", true);
                            chipSet.AddComponentParameter(18, "Variant", Variant.Outlined);
                            // Text carries the enum name that Submit parses back, while the chip
                            // shows the friendlier description from EnumUtils.
                            chipSet.AddComponentParameter(19, "Text", role.ToString());
                            chipSet.AddAttribute(20, "ChildContent", (RenderFragment)(chip => chip.AddContent(21, EnumUtils.GetEnumDescription(role))));
                            chipSet.CloseComponent();
                        }
                    }));
                    element.CloseComponent();
                }));
                container.CloseComponent();
            }));
            content.CloseComponent();
        }));
        builder.AddAttribute(22, "DialogActions", (RenderFragment)(actions =>
        {
            actions.OpenComponent<MudButton>(23);
            actions.AddComponentParameter(24, "Variant", Variant.Outlined);
            actions.AddComponentParameter(25, "Color", Color.Primary);
            actions.AddComponentParameter(26, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
            actions.AddAttribute(27, "ChildContent", (RenderFragment)(button => button.AddMarkupContent(28, "\n            Add Roles\n        ")));
            actions.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
