/*
 * Code-behind for the customer-creation form, declaring what a parent must supply: the request
 * object, a submit callback and the button label.
 */
using PRIVETEC.Shared.Email;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Merchant.Customers;
using PRIVETEC.Shared.Utilities.Search;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Merchant.Customers.Forms;

public partial class CreateCustomerForm : ComponentBase
{
    [Parameter, EditorRequired] public CreateCustomerRequest Request { get; set; } = null!;

    /// <summary>
    /// Takes no arguments, so submitted data can only reach the parent through the shared Request
    /// object.
    /// </summary>
    [Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter, EditorRequired] public string ButtonText { get; set; } = string.Empty;
}
