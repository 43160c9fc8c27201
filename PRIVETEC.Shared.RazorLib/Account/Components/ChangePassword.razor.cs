/*
 * Renders a password-change panel by building the render tree in code: a heading, a MudForm bound
 * to an UpdatePasswordRequest, a submit button, a list of password requirements and a loading
 * overlay. One helper emits all three password inputs, each inside its own region, and they write
 * back into the request through ValueChanged callbacks. The form validates through the request's
 * own Validator, and that request's ValidationResult both feeds the submit button and is checked
 * again in UpdatePassword. After a successful update the request object is replaced, so the next
 * render binds every field to an empty model.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.Account;
using PRIVETEC.Shared.Client.Handlers;
using PRIVETEC.Shared.Client.Store.Commands.Account;
using PRIVETEC.Shared.Consts;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Account.Components;

public class ChangePassword : ComponentBase
{
    [Inject] public AccountPasswordCommands AccountPasswordCommands { get; set; } = null!;
    [Inject] public ISnackbarErrorHandler SnackbarErrorHandler { get; set; } = null!;

    /// <summary>
    /// Passed to the LoadingOverlay at the end of the tree; it is set to true just before
    /// UpdatePassword awaits the command and set back to false after the command returns.
    /// </summary>
    private bool LoadOverlay { get; set; }


    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Typo", Typo.h5);
        builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content => content.AddContent(3, "Change Password")));
        builder.CloseComponent();

        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Typo", Typo.body1);
        builder.AddComponentParameter(6, "Class", "mb-10");
        builder.AddComponentParameter(7, "ChildContent", (RenderFragment)(content =>
            content.AddContent(8, "Update your password to a password you have not previously used.")));
        builder.CloseComponent();

        builder.OpenComponent<MudForm>(9);
        // MudForm validates a field by calling the request's Validator with the model and the
        // property name; the cast turns the method group into a concrete delegate, because
        // AddComponentParameter takes the value as object.
        builder.AddComponentParameter(10, "Model", UpdatePasswordRequest);
        builder.AddComponentParameter(11, "Validation",
            (Func<object, string, Task<IEnumerable<string>>>)UpdatePasswordRequest.Validator.ValidateValue);
        builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(form =>
        {
            // Each region opens a fresh sequence-number scope, so AddPasswordField can reuse
            // sequence numbers 0 to 11 for all three fields without the renderer's diff mixing
            // them up.
            form.OpenRegion(13);
            AddPasswordField(form, "Old Password",
                () => UpdatePasswordRequest.OldPassword,
                UpdatePasswordRequest.OldPassword,
                value => UpdatePasswordRequest.OldPassword = value);
            form.CloseRegion();

            form.OpenRegion(14);
            AddPasswordField(form, "New Password",
                () => UpdatePasswordRequest.Password,
                UpdatePasswordRequest.Password,
                value => UpdatePasswordRequest.Password = value);
            form.CloseRegion();

            form.OpenRegion(15);
            AddPasswordField(form, "Confirm New Password",
                () => UpdatePasswordRequest.ConfirmPassword,
                UpdatePasswordRequest.ConfirmPassword,
                value => UpdatePasswordRequest.ConfirmPassword = value);
            form.CloseRegion();
        }));
        builder.CloseComponent();

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "mt-8 mb-16");
        builder.OpenComponent<SubmitFormButton>(18);
        // The button receives the ValidationResult current at this render; UpdatePassword checks
        // the same result again before it calls the command.
        builder.AddComponentParameter(19, "ValidationResult", UpdatePasswordRequest.ValidationResult);
        builder.AddComponentParameter(20, "OnSubmitAsync", new Func<Task>(UpdatePassword));
        builder.AddComponentParameter(21, "ButtonText", "Change Password");
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudText>(22);
        builder.AddComponentParameter(23, "Class", "mb-1");
        builder.AddComponentParameter(24, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(25, "Color", Color.Info);
        builder.AddComponentParameter(26, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(27, "<b>Password Requirements</b>")));
        builder.CloseComponent();

        // Every iteration reuses sequence numbers 28 to 33, which Blazor allows inside loops; with
        // four requirements, for example, this yields four MudText blocks that differ only in
        // their text.
        foreach (var requirement in PasswordRequirements.REQUIREMENTS)
        {
            builder.OpenComponent<MudText>(28);
            builder.AddComponentParameter(29, "Typo", Typo.body2);
            builder.AddComponentParameter(30, "Class", "mb-1");
            builder.AddComponentParameter(31, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(32, "- ");
                content.AddContent(33, requirement);
            }));
            builder.CloseComponent();
        }

        builder.OpenComponent<LoadingOverlay>(34);
        builder.AddComponentParameter(35, "Loading", LoadOverlay);
        builder.CloseComponent();
    }


    /// <summary>
    /// Emits one required password MudTextField. For points the field at the request property so
    /// that validation messages attach to it. Immediate together with ValueChanged pushes each
    /// keystroke into the model, and because the callback is created with this as its receiver,
    /// invoking it re-renders this component so Value is read back from the model.
    /// </summary>
    private void AddPasswordField(RenderTreeBuilder builder, string label,
        Expression<Func<string>> field, string value, Action<string> setValue)
    {
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "Class", "mb-8");
        builder.AddComponentParameter(2, "Label", label);
        builder.AddComponentParameter(3, "For", field);
        builder.AddComponentParameter(4, "InputType", InputType.Password);
        builder.AddComponentParameter(5, "AdornmentIcon", Icons.Material.Filled.Lock);
        builder.AddComponentParameter(6, "AdornmentColor", Color.Primary);
        builder.AddComponentParameter(7, "Adornment", Adornment.End);
        builder.AddComponentParameter(8, "Immediate", true);
        builder.AddComponentParameter(9, "Required", true);
        builder.AddComponentParameter(10, "Value", value);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
    }


    /// <summary>
    /// Submit handler given to SubmitFormButton: it returns without doing anything when validation
    /// fails; otherwise it raises the overlay, awaits the command with showSuccess enabled and
    /// swaps in a fresh request only when the result succeeded.
    /// </summary>
    private async Task UpdatePassword()
    {
        if (!UpdatePasswordRequest.ValidationResult.IsValid)    
            return;

        LoadOverlay = true;

        var result = await AccountPasswordCommands.UpdatePassword(
            UpdatePasswordRequest,
            showSuccess: true);

        // Replacing the object rather than clearing its properties drops the old values together
        // with any validation state held on that instance.
        if (result.Succeeded)
            UpdatePasswordRequest = new UpdatePasswordRequest();

        LoadOverlay = false;
        // Queues the render that hides the overlay and, after a success, shows the three empty
        // fields.
        StateHasChanged();
    }


    /// <summary>
    /// The single model shared by the MudForm, every field binding, the submit button's
    /// ValidationResult and the command call.
    /// </summary>
    private UpdatePasswordRequest UpdatePasswordRequest { get; set; } = new();
}
