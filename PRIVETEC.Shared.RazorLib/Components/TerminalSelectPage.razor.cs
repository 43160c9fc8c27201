/*
 * Declares synchronous and asynchronous terminal-selected callback parameters matching those of
 * TerminalSelect, so a parent can pass handlers to this page component.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using PRIVETEC.Shared.Client.Store.Selectors;

namespace PRIVETEC.Shared.RazorLib.Components;

public partial class TerminalSelectPage : ComponentBase
{
    [Parameter]
    public Action? TerminalSelectedCallback { get; set; }

    [Parameter]
    public Func<Task>? TerminalSelectedCallbackAsync { get; set; }
}
