/*
 * Renders an edit form for a child support deduction by building the Blazor render tree in code
 * rather than markup. The form has two sections of MudBlazor inputs: general dates and
 * description, then the case, agency and amount details. Each input reads its current value from
 * the shared Deduction object and writes edits straight back into it, and the Validator supplied
 * by Deduction checks the fields the form knows of. A SubmitFormButton outside the form receives
 * the deduction's validation result and the parent's submit callback. OnParametersSet runs before
 * rendering and coerces the deduction's type, and the end-date picker is reached later through a
 * captured component reference.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Deduction.Forms
{
    /// <summary>
    /// Builds its UI by hand, so every sequence number passed to the builder is a fixed literal
    /// tied to its source position, because Blazor's diffing matches frames by these numbers
    /// between renders; computing them at run time or reusing one for a different frame in the same
    /// builder would make updates mismatch.
    /// </summary>
    public class ChildSupportForm : ComponentBase
    {
        /// <summary>
        /// Edited in place: every ValueChanged callback below assigns into this object, so the
        /// parent sees changes through the same reference without a separate change event. The
        /// render reads Deduction.ChildSupport members with no null check, so that part has to be
        /// populated before the component first renders.
        /// </summary>
        [Parameter, EditorRequired]
        public CheckDeduction Deduction { get; set; }

        /// <summary>
        /// Not invoked here; it is handed unchanged to SubmitFormButton, which decides when to call
        /// it.
        /// </summary>
        [Parameter, EditorRequired]
        public Func<Task> OnSubmitAsync { get; set; }

        /// <summary>
        /// Forwarded as-is to the submit button.
        /// </summary>
        [Parameter, EditorRequired]
        public string ButtonText { get; set; }

        /// <summary>
        /// Filled by the reference capture on the end-date picker once the tree has been rendered;
        /// it stays null before that, and the only reader is the picker's Clear action, which can
        /// only be clicked after rendering.
        /// </summary>
        private MudDatePicker _endPicker;

        /// <summary>
        /// Runs each time the parent supplies parameters, so any deduction passed in, whatever its
        /// type, leaves here marked as ChildSupport; the caller's object itself is changed. The
        /// comparison skips the write when the type is already correct.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (Deduction.Type != CheckDeductionType.ChildSupport)
                    Deduction.Type = CheckDeductionType.ChildSupport;

            base.OnParametersSet();
        }

        /// <summary>
        /// Emits, in order, one MudForm holding two titled sections, each a heading, a divider and
        /// a grid of inputs, and then a div with the submit button after the form closes. Sequence
        /// numbers are grouped in blocks of ten or twenty per input so each frame keeps a distinct
        /// number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudForm>(0);
            builder.AddComponentParameter(1, "Model", Deduction);
            // The form checks fields against this validator, and each input's For expression below
            // tells it which property that input belongs to.
            builder.AddComponentParameter(2, "Validation", Deduction.Validator);
            // Child content is a RenderFragment lambda, so the nested components are written to
            // the builder passed in as form, not to the outer builder.
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(form =>
            {
                form.OpenComponent<MudText>(10);
                form.AddComponentParameter(11, "Class", "fw-bold");
                form.AddComponentParameter(12, "Typo", Typo.subtitle1);
                form.AddComponentParameter(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, "General Information")));
                form.CloseComponent();

                form.OpenComponent<MudDivider>(20);
                form.AddComponentParameter(21, "Class", "mt-1 mb-4");
                form.CloseComponent();

                form.OpenComponent<MudGrid>(30);
                form.AddComponentParameter(31, "Class", "mb-12");
                form.AddComponentParameter(32, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(40);
                    // xs 12 makes this item span the full grid width at every breakpoint; the
                    // later items also set sm 6, so two of them share a row from the small
                    // breakpoint up.
                    grid.AddComponentParameter(41, "xs", 12);
                    grid.AddComponentParameter(42, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTextField<string>>(43);
                        item.AddComponentParameter(44, "Label", "Description");
                        item.AddComponentParameter(45, "Variant", Variant.Outlined);
                        item.AddComponentParameter(46, "Margin", Margin.Dense);
                        // The For expression only identifies the bound property for validation and
                        // labels; the actual binding is the Value and ValueChanged pair. That pair
                        // is repeated for each input: Value passes the current property and the
                        // callback writes the new one back.
                        item.AddComponentParameter(47, "For", (Expression<Func<string>>)(() => Deduction.Description));
                        item.AddComponentParameter(48, "Required", true);
                        item.AddComponentParameter(49, "Clearable", true);
                        item.AddComponentParameter(50, "Value", Deduction.Description);
                        // Created with this as receiver, so after the handler runs this component
                        // re-renders, which refreshes every Value and the linked MinDate and
                        // MaxDate limits.
                        item.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Deduction.Description = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(60);
                    grid.AddComponentParameter(61, "sm", 6);
                    grid.AddComponentParameter(62, "xs", 12);
                    grid.AddComponentParameter(63, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudDatePicker>(64);
                        item.AddComponentParameter(65, "Label", "Start Date");
                        item.AddComponentParameter(66, "PickerVariant", PickerVariant.Dialog);
                        item.AddComponentParameter(67, "Required", true);
                        item.AddComponentParameter(68, "For", (Expression<Func<DateTime?>>)(() => Deduction.EffectiveStart));
                        item.AddComponentParameter(69, "DateFormat", "MMM dd, yyyy");
                        item.AddComponentParameter(70, "Variant", Variant.Outlined);
                        item.AddComponentParameter(71, "Margin", Margin.Dense);
                        // Ties the start date's upper limit to the chosen end date. For example,
                        // with an end of Mar 10 the start picker offers nothing after Mar 10; with
                        // no end date the limit is null and the start is unbounded.
                        item.AddComponentParameter(72, "MaxDate", Deduction.EffectiveEnd);
                        item.AddComponentParameter(73, "Date", Deduction.EffectiveStart);
                        item.AddComponentParameter(74, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => { Deduction.EffectiveStart = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(80);
                    grid.AddComponentParameter(81, "sm", 6);
                    grid.AddComponentParameter(82, "xs", 12);
                    grid.AddComponentParameter(83, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudDatePicker>(84);
                        item.AddComponentParameter(85, "Label", "End Date (optional)");
                        item.AddComponentParameter(86, "PickerVariant", PickerVariant.Dialog);
                        item.AddComponentParameter(87, "For", (Expression<Func<DateTime?>>)(() => Deduction.EffectiveEnd));
                        item.AddComponentParameter(88, "AutoClose", true);
                        item.AddComponentParameter(89, "DateFormat", "MMM dd, yyyy");
                        item.AddComponentParameter(90, "Variant", Variant.Outlined);
                        item.AddComponentParameter(91, "Margin", Margin.Dense);
                        // The mirror of the start picker's MaxDate: the end date cannot be set
                        // before the start, and changing either date re-renders both pickers with
                        // updated limits.
                        item.AddComponentParameter(92, "MinDate", Deduction.EffectiveStart);
                        item.AddComponentParameter(93, "Date", Deduction.EffectiveEnd);
                        item.AddComponentParameter(94, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => { Deduction.EffectiveEnd = value; }));
                        // Replaces the picker's action area with a single Clear button, which lets
                        // the optional end date be removed from inside the dialog. The picker
                        // argument the fragment receives is not used; the button goes through the
                        // captured _endPicker field instead.
                        item.AddComponentParameter(95, "PickerActions", (RenderFragment<MudPicker<DateTime?>>)(picker => actions =>
                        {
                            actions.OpenComponent<MudButton>(96);
                            // Calls ClearAsync on the captured picker to reset its value.
                            actions.AddComponentParameter(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _endPicker.ClearAsync(); }));
                            actions.AddComponentParameter(98, "ChildContent", (RenderFragment)(button => button.AddContent(99, "Clear")));
                            actions.CloseComponent();
                        }));
                        // Blazor requires component parameters to follow the open frame directly,
                        // so the reference capture comes after all of them and before
                        // CloseComponent. It assigns _endPicker on each render of this frame.
                        item.AddComponentReferenceCapture(100, picker => _endPicker = (MudDatePicker)picker);
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                form.CloseComponent();

                form.OpenComponent<MudText>(110);
                form.AddComponentParameter(111, "Class", "fw-bold");
                form.AddComponentParameter(112, "Typo", Typo.subtitle1);
                form.AddComponentParameter(113, "ChildContent", (RenderFragment)(text => text.AddContent(114, "Child Support Information")));
                form.CloseComponent();

                form.OpenComponent<MudDivider>(120);
                form.AddComponentParameter(121, "Class", "mt-1 mb-4");
                form.CloseComponent();

                form.OpenComponent<MudGrid>(130);
                form.AddComponentParameter(131, "Class", "mb-12");
                form.AddComponentParameter(132, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(140);
                    grid.AddComponentParameter(141, "sm", 6);
                    grid.AddComponentParameter(142, "xs", 12);
                    grid.AddComponentParameter(143, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTextField<string>>(144);
                        item.AddComponentParameter(145, "Label", "Case #");
                        item.AddComponentParameter(146, "Variant", Variant.Outlined);
                        item.AddComponentParameter(147, "Margin", Margin.Dense);
                        // From here the bound properties live on the nested ChildSupport object
                        // rather than on the deduction itself.
                        item.AddComponentParameter(148, "For", (Expression<Func<string>>)(() => Deduction.ChildSupport.ExternalId));
                        item.AddComponentParameter(149, "Required", true);
                        item.AddComponentParameter(150, "Clearable", true);
                        item.AddComponentParameter(151, "Value", Deduction.ChildSupport.ExternalId);
                        item.AddComponentParameter(152, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Deduction.ChildSupport.ExternalId = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(160);
                    grid.AddComponentParameter(161, "sm", 6);
                    grid.AddComponentParameter(162, "xs", 12);
                    grid.AddComponentParameter(163, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudTextField<string>>(164);
                        item.AddComponentParameter(165, "Label", "FIPS Code");
                        item.AddComponentParameter(166, "Variant", Variant.Outlined);
                        item.AddComponentParameter(167, "Margin", Margin.Dense);
                        item.AddComponentParameter(168, "For", (Expression<Func<string>>)(() => Deduction.ChildSupport.FipsCode));
                        item.AddComponentParameter(169, "Required", true);
                        item.AddComponentParameter(170, "Clearable", true);
                        // Only this field also handles the clear-button click, setting FipsCode to
                        // null directly in addition to whatever ValueChanged the clear raises.
                        item.AddComponentParameter(171, "OnClearButtonClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Deduction.ChildSupport.FipsCode = null; }));
                        item.AddComponentParameter(172, "Value", Deduction.ChildSupport.FipsCode);
                        item.AddComponentParameter(173, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Deduction.ChildSupport.FipsCode = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(180);
                    grid.AddComponentParameter(181, "sm", 6);
                    grid.AddComponentParameter(182, "xs", 12);
                    grid.AddComponentParameter(183, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudAutocomplete<USState?>>(184);
                        item.AddComponentParameter(185, "Label", "State Agency");
                        item.AddComponentParameter(186, "Required", true);
                        item.AddComponentParameter(187, "For", (Expression<Func<USState?>>)(() => Deduction.ChildSupport.Agency));
                        // The search delegate takes the typed text and a cancellation token,
                        // ignores the token, and returns StateSearch.Search on the text; the cast
                        // fixes the delegate type to what MudAutocomplete of USState? expects.
                        item.AddComponentParameter(188, "SearchFunc", (Func<string, CancellationToken, Task<System.Collections.Generic.IEnumerable<USState?>>>)((value, token) => PRIVETEC.Shared.Utilities.Search.StateSearch.Search(value)));
                        // Each suggestion is shown using the Description extension on the state
                        // value.
                        item.AddComponentParameter(189, "ToStringFunc", (Func<USState?, string>)(s => s.Description()));
                        item.AddComponentParameter(190, "Margin", Margin.Dense);
                        // Pressing Tab commits the highlighted suggestion instead of leaving the
                        // field with unmatched text.
                        item.AddComponentParameter(191, "SelectValueOnTab", true);
                        item.AddComponentParameter(192, "Variant", Variant.Outlined);
                        // Caps the suggestion list at 50 entries per search.
                        item.AddComponentParameter(193, "MaxItems", (int?)50);
                        item.AddComponentParameter(194, "Value", Deduction.ChildSupport.Agency);
                        item.AddComponentParameter(195, "ValueChanged", EventCallback.Factory.Create<USState?>(this, value => { Deduction.ChildSupport.Agency = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(200);
                    grid.AddComponentParameter(201, "sm", 6);
                    grid.AddComponentParameter(202, "xs", 12);
                    grid.AddComponentParameter(203, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudDatePicker>(204);
                        item.AddComponentParameter(205, "Label", "Issue Date");
                        item.AddComponentParameter(206, "PickerVariant", PickerVariant.Dialog);
                        item.AddComponentParameter(207, "Required", true);
                        item.AddComponentParameter(208, "For", (Expression<Func<DateTime?>>)(() => Deduction.ChildSupport.IssueDate));
                        item.AddComponentParameter(209, "DateFormat", "MMM dd, yyyy");
                        item.AddComponentParameter(210, "Variant", Variant.Outlined);
                        item.AddComponentParameter(211, "Margin", Margin.Dense);
                        item.AddComponentParameter(212, "Date", Deduction.ChildSupport.IssueDate);
                        item.AddComponentParameter(213, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, value => { Deduction.ChildSupport.IssueDate = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(220);
                    grid.AddComponentParameter(221, "sm", 6);
                    grid.AddComponentParameter(222, "xs", 12);
                    grid.AddComponentParameter(223, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudNumericField<decimal?>>(224);
                        item.AddComponentParameter(225, "Label", "Payment Amount");
                        item.AddComponentParameter(226, "Required", true);
                        // Immediate pushes the value on each keystroke rather than on blur, so the
                        // model, and through it the submit button's validation result, tracks what
                        // is typed.
                        item.AddComponentParameter(227, "Immediate", true);
                        // A lower bound of zero keeps negative payment amounts out of the field;
                        // the decimal? cast matches the component's type argument.
                        item.AddComponentParameter(228, "Min", (decimal?)0m);
                        item.AddComponentParameter(229, "For", (Expression<Func<decimal?>>)(() => Deduction.ChildSupport.Amount));
                        item.AddComponentParameter(230, "Variant", Variant.Outlined);
                        item.AddComponentParameter(231, "Margin", Margin.Dense);
                        item.AddComponentParameter(232, "HideSpinButtons", true);
                        item.AddComponentParameter(233, "AdornmentText", "$");
                        item.AddComponentParameter(234, "AdornmentColor", Color.Primary);
                        item.AddComponentParameter(235, "Adornment", Adornment.Start);
                        item.AddComponentParameter(236, "Value", Deduction.ChildSupport.Amount);
                        item.AddComponentParameter(237, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { Deduction.ChildSupport.Amount = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(240);
                    grid.AddComponentParameter(241, "sm", 6);
                    grid.AddComponentParameter(242, "xs", 12);
                    grid.AddComponentParameter(243, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudNumericField<double?>>(244);
                        item.AddComponentParameter(245, "Label", "Max Percentage");
                        item.AddComponentParameter(246, "Required", true);
                        item.AddComponentParameter(247, "Immediate", true);
                        // The bounds are 0 and 100, so the value is a whole percentage shown with
                        // a trailing % sign: 25 means 25 percent, not 0.25.
                        item.AddComponentParameter(248, "Min", (double?)0d);
                        item.AddComponentParameter(249, "Max", (double?)100d);
                        item.AddComponentParameter(250, "For", (Expression<Func<double?>>)(() => Deduction.ChildSupport.MaxPercent));
                        item.AddComponentParameter(251, "Variant", Variant.Outlined);
                        item.AddComponentParameter(252, "Margin", Margin.Dense);
                        item.AddComponentParameter(253, "HideSpinButtons", true);
                        item.AddComponentParameter(254, "AdornmentText", "%");
                        item.AddComponentParameter(255, "AdornmentColor", Color.Primary);
                        item.AddComponentParameter(256, "Adornment", Adornment.End);
                        item.AddComponentParameter(257, "Value", Deduction.ChildSupport.MaxPercent);
                        item.AddComponentParameter(258, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => { Deduction.ChildSupport.MaxPercent = value; }));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                form.CloseComponent();
            }));
            builder.CloseComponent();

            // Sits outside the MudForm, so the button is not part of the form's own field set; it
            // reads validity from the deduction instead. The mt-auto class takes the spare space
            // above it, which pushes the button to the bottom when the parent lays out as a flex
            // column.
            builder.OpenElement(300, "div");
            builder.AddAttribute(301, "class", "mt-auto");
            builder.OpenComponent<SubmitFormButton>(302);
            // Read at render time, so the button only sees a new result when this component
            // re-renders, which each field's ValueChanged callback triggers.
            builder.AddComponentParameter(303, "ValidationResult", Deduction.ValidationResult);
            builder.AddComponentParameter(304, "OnSubmitAsync", OnSubmitAsync);
            builder.AddComponentParameter(305, "ButtonText", ButtonText);
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
