/*
 * Declares the HideEmailOptions parameter that a parent can set on the account display component.
 */
using PRIVETEC.Shared.RazorLib.Shared.OptionTabs;
using Microsoft.AspNetCore.Components;

namespace PRIVETEC.Shared.RazorLib.Account;

public partial class AccountDisplay
{
    [Parameter]
    public bool HideEmailOptions { get; set; }
}
