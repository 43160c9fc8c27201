/*
 * Renders an edit form for a business user by building the render tree by hand. A MudForm is bound
 * to the model and its validator, and holds a grid of four required text fields that write
 * straight back into the model. Below them, a multi-select chip set shows roles grouped as Admin,
 * Payroll and Merchant, and clicking a chip toggles that role on the model through UpdateRole. The
 * submit button is rendered after the form and receives the model's ValidationResult. Each helper
 * takes a starting sequence number and adds fixed offsets to it.
 */
using System.Linq.Expressions;
using PRIVETEC.BusinessPortal.Client.Shared.Components;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.Account;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.BusinessPortal.Client.Pages.Admin.Forms.BusinessUser;

public class BusinessUserForm : ComponentBase
{
    /// <summary>
    /// Current selection of the chip set, starting as null; it is set only by SelectedValuesChanged
    /// and passed back as SelectedValues on the next render.
    /// </summary>
    private IReadOnlyCollection<AuthRole> _selectedRoles;

    /// <summary>
    /// Cascaded authentication state, read only to decide whether the SuperAdmin chip is shown.
    /// </summary>
    [CascadingParameter] public AuthenticationState AuthState { get; set; }
    [Parameter] public BusinessUserModel BusinessUser { get; set; }
    [Parameter] public Func<Task> OnSubmitAsync { get; set; }
    [Parameter] public String ButtonText { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", BusinessUser);
        // MudForm calls this delegate with the model and a property name and shows the returned
        // messages; the cast fixes the delegate type that the parameter expects.
        builder.AddComponentParameter(2, "Validation", (Func<object, string, Task<IEnumerable<string>>>)BusinessUser.Validator.ValidateValue);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(form =>
        {
            // The heading helper uses sequences 4 through 11, so the grid starts at 13.
            RenderHeading(form, 4, "General Information");

            form.OpenComponent<MudGrid>(13);
            form.AddComponentParameter(14, "Class", "mb-12");
            form.AddAttribute(15, "ChildContent", (RenderFragment)(grid =>
            {
                RenderTextField(grid, 16, "First Name", () => BusinessUser.FirstName, BusinessUser.FirstName, value => BusinessUser.FirstName = value);
                RenderTextField(grid, 30, "Last Name", () => BusinessUser.LastName, BusinessUser.LastName, value => BusinessUser.LastName = value);
                RenderTextField(grid, 44, "Email", () => BusinessUser.Email, BusinessUser.Email, value => BusinessUser.Email = value, InputType.Email);
                RenderTextField(grid, 59, "Phone", () => BusinessUser.Phone, BusinessUser.Phone, value => BusinessUser.Phone = value, InputType.Telephone, new PatternMask("000 000 0000"));
            }));
            form.CloseComponent();

            RenderHeading(form, 75, "User Roles");

            form.OpenElement(84, "div");
            form.AddAttribute(85, "class", "mb-12");
            form.OpenComponent<MudChipSet<AuthRole>>(86);
            form.AddComponentParameter(87, "SelectionMode", SelectionMode.MultiSelection);
            form.AddComponentParameter(88, "CheckMark", true);
            form.AddComponentParameter(89, "SelectedValues", _selectedRoles);
            // Together with SelectedValues this gives two-way binding of the chip selection, kept
            // apart from BusinessUser.Roles.
            form.AddComponentParameter(90, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<AuthRole>>(this, value => _selectedRoles = value));
            form.AddAttribute(91, "ChildContent", (RenderFragment)(chips =>
            {
                chips.OpenElement(92, "div");
                chips.AddAttribute(93, "class", "mb-8");
                RenderHeading(chips, 94, "Admin Roles");
                foreach (var role in RolesInCategory("Admin"))
                {
                    // Every Admin-category role except SuperAdmin is shown; SuperAdmin appears
                    // only when the signed-in user holds that role. The two branches use different
                    // sequence numbers so the renderer can tell them apart.
                    if (role != AuthRole.SuperAdmin)
                        RenderRoleChip(chips, 102, role);
                    else if (AuthState.User.IsInRole(AuthRole.SuperAdmin))
                        RenderRoleChip(chips, 112, role);
                }
                chips.CloseElement();

                chips.OpenElement(123, "div");
                chips.AddAttribute(124, "class", "mb-8");
                RenderHeading(chips, 125, "Payroll Roles");
                foreach (var role in RolesInCategory("Payroll"))
                    RenderRoleChip(chips, 133, role);
                chips.CloseElement();

                chips.OpenElement(144, "div");
                chips.AddAttribute(145, "class", "mb-8");
                RenderHeading(chips, 146, "Merchant Roles");
                foreach (var role in RolesInCategory("Merchant"))
                    RenderRoleChip(chips, 154, role);
                chips.CloseElement();
            }));
            form.CloseComponent();
            form.CloseElement();
        }));
        builder.CloseComponent();

        // The submit button sits outside the MudForm, so it reads the validation state from
        // BusinessUser.ValidationResult rather than from the form.
        builder.OpenElement(165, "div");
        builder.AddAttribute(166, "class", "mt-auto");
        builder.OpenComponent<SubmitFormButton>(167);
        builder.AddComponentParameter(168, "ButtonText", ButtonText);
        builder.AddComponentParameter(169, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(170, "ValidationResult", BusinessUser.ValidationResult);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Filters every AuthRole value by the string from Category(), keeping enum value order; a role
    /// whose category is not one of the three requested above is never rendered.
    /// </summary>
    private static IEnumerable<AuthRole> RolesInCategory(string category)
        => Enum.GetValues<AuthRole>().Where(x => x.Category() == category);

    /// <summary>
    /// Uses sequence through sequence+7 on the given builder, with sequence+4 inside the text
    /// fragment; for example, a heading at 94 ends at 101, and the next chip starts at 102.
    /// </summary>
    private static void RenderHeading(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<MudText>(sequence);
        builder.AddComponentParameter(sequence + 1, "Class", "fw-bold");
        builder.AddComponentParameter(sequence + 2, "Typo", Typo.subtitle1);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 4, text)));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(sequence + 6);
        builder.AddComponentParameter(sequence + 7, "Class", "mt-1 mb-4");
        builder.CloseComponent();
    }

    /// <summary>
    /// The field expression goes to For so that validation can identify the property, while value
    /// and setValue do the actual binding. InputType and Mask are added only when given, so the
    /// component keeps its own defaults otherwise. For example, Phone passes Telephone and the
    /// pattern mask "000 000 0000".
    /// </summary>
    private void RenderTextField(RenderTreeBuilder builder, int sequence, string label, Expression<Func<string>> field, string value, Action<string> setValue, InputType? inputType = null, IMask mask = null)
    {
        builder.OpenComponent<MudItem>(sequence);
        builder.AddComponentParameter(sequence + 1, "md", 6);
        builder.AddComponentParameter(sequence + 2, "xs", 12);
        builder.AddAttribute(sequence + 3, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenComponent<MudTextField<string>>(sequence + 4);
            item.AddComponentParameter(sequence + 5, "Label", label);
            item.AddComponentParameter(sequence + 6, "Variant", Variant.Outlined);
            item.AddComponentParameter(sequence + 7, "Margin", Margin.Dense);
            item.AddComponentParameter(sequence + 8, "For", field);
            if (inputType.HasValue)
                item.AddComponentParameter(sequence + 9, "InputType", inputType.Value);
            // Immediate pushes each keystroke through ValueChanged instead of waiting for blur.
            item.AddComponentParameter(sequence + 10, "Immediate", true);
            item.AddComponentParameter(sequence + 11, "Required", true);
            if (mask != null)
                item.AddComponentParameter(sequence + 12, "Mask", mask);
            item.AddComponentParameter(sequence + 13, "Value", value);
            item.AddComponentParameter(sequence + 14, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            item.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void RenderRoleChip(RenderTreeBuilder builder, int sequence, AuthRole role)
    {
        builder.OpenComponent<MudChip<AuthRole>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", role);
        // A click toggles the role on the model itself, separately from the chip set's own
        // selection tracking.
        builder.AddComponentParameter(sequence + 2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateRole(role)));
        // Sets the initial selection from the model's roles; when Roles is null, the value passed
        // is null rather than false.
        builder.AddComponentParameter(sequence + 3, "Default", BusinessUser.Roles?.Any(x => x == role));
        builder.AddComponentParameter(sequence + 4, "Color", Color.Default);
        builder.AddComponentParameter(sequence + 5, "SelectedColor", Color.Primary);
        builder.AddComponentParameter(sequence + 6, "Variant", Variant.Text);
        builder.AddComponentParameter(sequence + 7, "Label", true);
        builder.AddAttribute(sequence + 8, "ChildContent", (RenderFragment)(content => content.AddContent(sequence + 9, role.Description())));
        builder.CloseComponent();
    }

    /// <summary>
    /// Toggles a role: it is removed if present, otherwise added. When Roles is null, the check
    /// yields null, which is not true, so AddRole runs.
    /// </summary>
    public void UpdateRole(AuthRole role)
    {
        if (BusinessUser.Roles?.Any(x => x == role) == true)
            BusinessUser.RemoveRole(role);
        else
            BusinessUser.AddRole(role);

        // Writes each current role to the console after the change; nothing is written when Roles
        // is null.
        BusinessUser.Roles?.ForEach(x => Console.WriteLine(x));
    }
}
