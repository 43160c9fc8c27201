/*
 * Confirmation dialog body hosted in a MudBlazor dialog: a title, three message lines and
 * Cancel/Confirm buttons, laid out through ScrollableDialog. When Verification is non-blank, a
 * text field appears and Confirm stays disabled until the typed text equals Verification.
 * CanSubmit drives both the button state and the field's adornment. Each button closes the
 * cascaded MudDialogInstance first, then runs its synchronous Action and then awaits its async
 * Func, each only if set. OnInitialized sets the dialog options, so the component relies on the
 * MudDialogInstance cascaded when it is shown through MudBlazor's dialog service.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Shared.Dialogs;

public class ConfirmDialog : ComponentBase
{
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // All three fragments are supplied, so ScrollableDialog takes its branch that passes
        // DialogActions on to MudDialog.
        __builder.OpenComponent<global::PRIVETEC.Shared.RazorLib.Shared.Dialogs.ScrollableDialog>(0);
        __builder.AddAttribute(1, "TitleContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudText>(2);
            __builder2.AddComponentParameter(3, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h6));
            __builder2.AddAttribute(4, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => __builder3.AddContent(5, this.Title)));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(6, "DialogContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudElement>(7);
            __builder2.AddComponentParameter(8, "HtmlTag", "div");
            __builder2.AddComponentParameter(9, "Class", "mt-3 mb-5");
            __builder2.AddAttribute(10, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<global::MudBlazor.MudText>(11);
                __builder3.AddComponentParameter(12, "Class", "fw-bold mb-2");
                __builder3.AddComponentParameter(13, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle1));
                // Each message line is rendered whether or not its text is set, so an unset
                // message still leaves an empty styled MudText with its margins.
                __builder3.AddAttribute(14, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder4 => __builder4.AddContent(15, this.Message1)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(16, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(17);
                __builder3.AddComponentParameter(18, "Class", "mb-4");
                __builder3.AddComponentParameter(19, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body1));
                __builder3.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder4 => __builder4.AddContent(21, this.Message2)));
                __builder3.CloseComponent();
                __builder3.AddMarkupContent(22, "\n            ");
                __builder3.OpenComponent<global::MudBlazor.MudText>(23);
                __builder3.AddComponentParameter(24, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.body1));
                __builder3.AddAttribute(25, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder4 => __builder4.AddContent(26, this.Message3)));
                __builder3.CloseComponent();
                // Whitespace-only Verification counts as none, the same test CanSubmit uses, so
                // field visibility and the submit rule stay in step.
                if (!string.IsNullOrWhiteSpace(this.Verification))
                {
                    __builder3.OpenComponent<global::MudBlazor.MudTextField<string>>(27);
                    __builder3.AddComponentParameter(28, "Class", "mt-8 mb-10");
                    __builder3.AddComponentParameter(29, "Label", "Verification");
                    __builder3.AddComponentParameter(30, "Immediate", true);
                    __builder3.AddComponentParameter(31, "Required", true);
                    __builder3.AddComponentParameter(32, "AutoFocus", true);
                    __builder3.AddComponentParameter(33, "Variant", global::MudBlazor.Variant.Outlined);
                    __builder3.AddComponentParameter(34, "Margin", global::MudBlazor.Margin.Dense);
                    __builder3.AddComponentParameter(35, "Adornment", global::MudBlazor.Adornment.End);
                    // Colour and icon switch on CanSubmit: a success check once the text matches,
                    // otherwise a literal SVG markup string in the default colour.
                    __builder3.AddComponentParameter(36, "AdornmentColor", this.CanSubmit ? global::MudBlazor.Color.Success : global::MudBlazor.Color.Default);
                    __builder3.AddComponentParameter(37, "AdornmentIcon", this.CanSubmit ? global::MudBlazor.Icons.Material.Filled.CheckCircle : "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M12,2C6.47,2,2,6.47,2,12c0,5.53,4.47,10,10,10s10-4.47,10-10C22,6.47,17.53,2,12,2z M12,20c-4.42,0-8-3.58-8-8 c0-4.42,3.58-8,8-8s8,3.58,8,8C20,16.42,16.42,20,12,20z\"/></g>");
                    __builder3.AddComponentParameter(38, "Value", this.VerificationInput);
                    // Two-way binding: with Immediate set, each keystroke stores the text in
                    // VerificationInput, and CanSubmit is re-evaluated on the following render.
                    __builder3.AddComponentParameter(39, "ValueChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new global::System.Action<string>((string __value) => this.VerificationInput = __value), this.VerificationInput)));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
        }));
        __builder.AddAttribute(40, "DialogActions", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<global::MudBlazor.MudButton>(41);
            __builder2.AddComponentParameter(42, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new global::System.Func<global::System.Threading.Tasks.Task>(async () => await this.Cancel()))));
            __builder2.AddAttribute(43, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 =>
            {
                __builder3.AddMarkupContent(44, "\n            Cancel\n        ");
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(45, "\n        ");
            __builder2.OpenComponent<global::MudBlazor.MudButton>(46);
            __builder2.AddComponentParameter(47, "Class", "ml-5 px-4");
            // A null SubmitColor falls back to Primary.
            __builder2.AddComponentParameter(48, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Color>(this.SubmitColor.GetValueOrDefault(global::MudBlazor.Color.Primary)));
            __builder2.AddComponentParameter(49, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Variant>(global::MudBlazor.Variant.Filled));
            __builder2.AddComponentParameter(50, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new global::System.Func<global::System.Threading.Tasks.Task>(async () => await this.Submit()))));
            // Disabled while CanSubmit is false, i.e. only while a non-blank Verification has not
            // been matched.
            __builder2.AddComponentParameter(51, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!this.CanSubmit));
            // Only null falls back to "Confirm"; an empty string gives a button with no label.
            __builder2.AddAttribute(52, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => __builder3.AddContent(53, this.ConfirmButtonText ?? "Confirm")));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }

    /// <summary>
    /// Supplied by MudBlazor when the dialog is opened through its dialog service; OnInitialized,
    /// Cancel and Submit all dereference it.
    /// </summary>
    [CascadingParameter] private MudDialogInstance MudDialog { get; set; }

    /// <summary>
    /// The sync and async forms may both be set; Submit runs this one first and then awaits
    /// SubmitActionAsync.
    /// </summary>
    [Parameter] public Action SubmitAction { get; set; }

    [Parameter] public Action CancelAction { get; set; }

    [Parameter] public Func<Task> SubmitActionAsync { get; set; }

    [Parameter] public Func<Task> CancelActionAsync { get; set; }

    [Parameter] public Color? SubmitColor { get; set; }

    [Parameter] public string Title { get; set; }

    [Parameter] public string Message1 { get; set; }

    [Parameter] public string Message2 { get; set; }

    [Parameter] public string Message3 { get; set; }

    /// <summary>
    /// The exact text the user must type. The == comparison is ordinal and case-sensitive, e.g.
    /// "DELETE" does not accept "delete" or "DELETE " with a trailing space.
    /// </summary>
    [Parameter] public string Verification { get; set; }

    [Parameter] public string ConfirmButtonText { get; set; }

    private string VerificationInput { get; set; }

    /// <summary>
    /// If Verification is null or blank, this is always true. Otherwise it is true only on exact
    /// equality, so the initial null VerificationInput blocks submit until something is typed.
    /// </summary>
    private bool CanSubmit => string.IsNullOrWhiteSpace(Verification) || VerificationInput == Verification;

    protected override void OnInitialized()
    {
        // CloseButton adds MudBlazor's own close icon; closing through it does not go through
        // Cancel, so CancelAction and CancelActionAsync are not run then.
        MudDialog.SetOptions(new DialogOptions { MaxWidth = MaxWidth.Small, CloseButton = true, FullWidth = true });

        base.OnInitialized();
    }

    /// <summary>
    /// Requests the close first and then runs CancelAction, then awaits CancelActionAsync, so both
    /// run after the dialog has been told to close.
    /// </summary>
    private async Task Cancel()
    {
        MudDialog.Close(DialogResult.Ok(true));
        CancelAction?.Invoke();

        if (CancelActionAsync != null)
        {
            await CancelActionAsync.Invoke();
        }
    }

    /// <summary>
    /// Same order as Cancel: close, then SubmitAction, then await SubmitActionAsync.
    /// </summary>
    private async Task Submit()
    {
        MudDialog.Close(DialogResult.Ok(true));
        SubmitAction?.Invoke();

        if (SubmitActionAsync != null)
        {
            await SubmitActionAsync.Invoke();
        }
    }
} 
