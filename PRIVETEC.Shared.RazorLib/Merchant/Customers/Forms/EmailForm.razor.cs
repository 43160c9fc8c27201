/*
 * Code-behind for an email-address form: the parent supplies the address plus submit and cancel
 * callbacks, each receiving an address.
 */
using PRIVETEC.Shared.Email;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public partial class EmailForm : ComponentBase
{
    [Parameter, EditorRequired] public IDbEmailAddress Email { get; set; } = null!;

    [Parameter, EditorRequired] public Func<IDbEmailAddress, Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired] public Action<IDbEmailAddress> OnCancel { get; set; } = null!;

    /// <summary>
    /// Each read builds a new validator and revalidates the current Email, so results track edits
    /// but repeat the full validation.
    /// </summary>
    private ValidationResult ValidationResult => new EmailAddressValidator().Validate(Email);
}
