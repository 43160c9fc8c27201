/*
 * Declares the parameters a parent supplies to a Blazor form that edits a customer's contact
 * details: the request to edit, a submit callback and the button label.
 */
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Merchant.Customers.Contact;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public partial class UpdateCustomerContactForm : ComponentBase
{
    /// <summary>
    /// EditorRequired only warns at build time when omitted, so a missing Request stays null at
    /// runtime.
    /// </summary>
    [Parameter, EditorRequired]
    public UpdateCustomerContactRequest Request { get; set; } = null!;

    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = string.Empty;
}
