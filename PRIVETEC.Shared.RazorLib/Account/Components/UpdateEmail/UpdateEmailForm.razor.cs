/*
 * Edits an email address from inside a dialog. OnInitialized copies the id parameters into the
 * model and chooses how the validator is configured. TrySubmit then validates, calls
 * AccountHttpClient.UpdateEmail, and either passes the error id to ErrorUiStore or closes the
 * parent dialog. The parameters are read only in OnInitialized, so later changes to them never
 * reach the model.
 */
using PRIVETEC.Shared.Client.Interop;
using PRIVETEC.Shared.Client.State.Account;
using PRIVETEC.Shared.RazorLib.Account.Models;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Account.Components.UpdateEmail;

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

public partial class UpdateEmailForm : ComponentBase
{
    /// <summary>
    /// Comes from a cascading value named "Parent". TrySubmit calls CloseDialog on it after a
    /// successful update.
    /// </summary>
    [CascadingParameter(Name="Parent")] DialogDisplay parent { get; set; }

    [Parameter, EditorRequired] public Guid? UserPublicId { get; set; }
    [Parameter, EditorRequired] public Guid? BusinessPublicId { get; set; }

    /// <summary>
    /// Defaults to false. Unless a caller sets it to true, the validator is built with HasBusiness
    /// = false.
    /// </summary>
    [Parameter] public bool IsForUserAndBusiness { get; set; } = false;

    MudForm _form = null!;
    bool IsFetching { get; set; }

    UpdateEmailModel model { get; set; }

    IValidator<UpdateEmailModel> ModelValidator { get; set; }

    protected override void OnInitialized()
    {
        model = new();

        // The ids are copied once here. If UserPublicId or BusinessPublicId changes after
        // initialization, the model keeps the first values.
        model.UserId = UserPublicId;
        model.BusinessId = BusinessPublicId;

        // When this is true the validator keeps its default HasBusiness. When it is false,
        // HasBusiness is set to false explicitly.
        if (IsForUserAndBusiness)
            ModelValidator = new UpdateEmailModelValidator();
        else
            ModelValidator = new UpdateEmailModelValidator { HasBusiness = false };
    }

    private async Task TrySubmit()
    {
        await _form.Validate();

        if (!_form.IsValid)
            return;

        IsFetching = true;

        UpdateEmailResponse response = await AccountHttpClient.UpdateEmail(model);

        // A non-empty ErrorId means failure. The dialog stays open and IsFetching is reset so the
        // user can retry.
        if (response.ErrorId != Guid.Empty)
        {
            await ErrorUiStore.SetError(response.ErrorId);
            IsFetching = false;
            return;
        }

        // IsFetching is cleared before the dialog closes, so the busy state ends on the success
        // path as well.
        IsFetching = false;

        await parent.CloseDialog();
        return;
    }
}
