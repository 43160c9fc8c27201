/*
 * Runs the change-password form: TrySubmit validates the MudBlazor form, sends Model through
 * AccountHttpClient, then either hands the returned error id to ErrorUiStore or reloads the page.
 * IsFetching is set before the request and cleared only on the error path.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.State.Account;
using PRIVETEC.Shared.Models.Account;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Account.Components.ChangePassword;

using global::System.Threading.Tasks;
using global::System.Linq.Expressions;
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Web;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::Microsoft.AspNetCore.Components.Web.Virtualization;
using global::Microsoft.AspNetCore.Components.Routing;
using global::Microsoft.JSInterop;
using global::MudBlazor;
using global::PRIVETEC.Shared.Client.State.Account;
using global::PRIVETEC.Shared.Client.State.Error;
using global::PRIVETEC.Shared.RazorLib.Extensions;
using PRIVETEC.Shared.Client.Validations.Account;
using FluentValidation;
using PRIVETEC.Shared.RazorLib.Shared;

public partial class ChangePasswordForm : ComponentBase
{
    /// <summary>
    /// TrySubmit calls Validate on this reference, so it must be set before TrySubmit runs.
    /// </summary>
    MudForm _form = null!;
    bool IsFetching { get; set; }

    private ChangePasswordModel Model { get; set; } = new();

    IValidator<ChangePasswordModel> ModelValidator { get; set; } = new ChangePasswordModelValidator();

    private async Task TrySubmit()
    {
        // IsValid reports the outcome of the last validation, so Validate has to be awaited first.
        await _form.Validate();

        if (!_form.IsValid)
            return;

        IsFetching = true;

        ChangePasswordResponse response = await AccountHttpClient.ChangePassword(Model);

        // A non-empty ErrorId marks failure. IsFetching is reset so the form can be used again.
        if (response.ErrorId != Guid.Empty)
        {
            await ErrorUiStore.SetError(response.ErrorId);
            IsFetching = false;
            return;
        }

        // On success IsFetching stays true, and the page reload replaces the component.
        await JsRuntime.ReloadPage();
        return;
    }
}
