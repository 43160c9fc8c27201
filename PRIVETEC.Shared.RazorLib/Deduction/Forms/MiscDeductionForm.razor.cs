/*
 * Renders an edit form for a miscellaneous check deduction, built by hand with RenderTreeBuilder
 * instead of Razor markup. Every input is bound straight to the Deduction parameter. Each
 * ValueChanged callback writes the new value back onto Deduction or its Miscellaneous part, and
 * the next render reads it again. BuildRenderTree emits a MudForm and, outside it, a submit
 * button. The form body is a chain of nested render fragments: form content, then grid, then one
 * builder per grid cell. The two date pickers bound each other through MinDate and MaxDate, and a
 * checkbox switches the amount input between a dollar field and a percent field.
 */
using PRIVETEC.Shared.DTOs.Check.Deduction;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.Deduction.Forms;

public class MiscDeductionForm : ComponentBase
{
    /// <summary>
    /// Set by the component reference capture in BuildEndDatePicker once that picker renders. It is
    /// only read by the picker's own Clear button, which exists only after that render.
    /// </summary>
    private MudDatePicker _endPicker = null!;

    /// <summary>
    /// The caller's object is changed in place by every field in this form, so the caller sees
    /// edits without any explicit save step.
    /// </summary>
    [Parameter, EditorRequired]
    public CheckDeduction Deduction { get; set; } = null!;
    [Parameter, EditorRequired]
    public string ButtonText { get; set; } = null!;
    [Parameter, EditorRequired]
    public Func<Task> OnSubmitAsync { get; set; } = null!;
    
    /// <summary>
    /// Forces the type to Miscellaneous each time parameters arrive, so an object passed in with
    /// another type is relabelled before it is rendered or submitted.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Deduction.Type != CheckDeductionType.Miscellaneous)
            Deduction.Type = CheckDeductionType.Miscellaneous;
        
        base.OnParametersSet();
    }

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor's diffing uses to match frames between
    /// renders. Across the nested fragments below they form one ascending series, with gaps, so a
    /// new frame should take an unused number in its place rather than renumbering the rest.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", Deduction);
        builder.AddComponentParameter(2, "Validation", Deduction.Validator);
        // Passed as a method group, so the form body is rebuilt whenever MudForm renders its child
        // content, always reading the current Deduction values.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildFormContent);
        builder.CloseComponent();

        // The button is outside MudForm and gets Deduction.ValidationResult and the parent's
        // OnSubmitAsync exactly as given. Submission is therefore handled by the parent, not by
        // this component.
        builder.OpenElement(128, "div");
        builder.AddAttribute(129, "class", "mt-auto");
        builder.OpenComponent<SubmitFormButton>(130);
        builder.AddComponentParameter(131, "ValidationResult", Deduction.ValidationResult);
        builder.AddComponentParameter(132, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(133, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(4);
        builder.AddComponentParameter(5, "Class", "fw-bold");
        builder.AddComponentParameter(6, "Typo", Typo.subtitle1);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, "General Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(10);
        builder.AddComponentParameter(11, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(13);
        builder.AddComponentParameter(14, "Class", "mb-12");
        builder.AddAttribute(15, "ChildContent", (RenderFragment)BuildGridContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// The description cell spans the full width (xs 12). The other four cells take half width from
    /// the sm breakpoint up and full width below it, so start/end and amount/cap sit side by side
    /// on wider screens.
    /// </summary>
    private void BuildGridContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(16);
        builder.AddComponentParameter(17, "xs", 12);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)BuildDescriptionField);
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(29);
        builder.AddComponentParameter(30, "sm", 6);
        builder.AddComponentParameter(31, "xs", 12);
        builder.AddAttribute(32, "ChildContent", (RenderFragment)BuildStartDatePicker);
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(45);
        builder.AddComponentParameter(46, "sm", 6);
        builder.AddComponentParameter(47, "xs", 12);
        builder.AddAttribute(48, "ChildContent", (RenderFragment)BuildEndDatePicker);
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(67);
        builder.AddComponentParameter(68, "sm", 6);
        builder.AddComponentParameter(69, "xs", 12);
        builder.AddAttribute(70, "ChildContent", (RenderFragment)BuildAmountOrPercentField);
        builder.CloseComponent();

        builder.OpenComponent<MudItem>(111);
        builder.AddComponentParameter(112, "sm", 6);
        builder.AddComponentParameter(113, "xs", 12);
        builder.AddAttribute(114, "ChildContent", (RenderFragment)BuildCapField);
        builder.CloseComponent();
    }

    private void BuildDescriptionField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(19);
        builder.AddComponentParameter(20, "Label", "Description");
        builder.AddComponentParameter(21, "Variant", Variant.Outlined);
        builder.AddComponentParameter(22, "Margin", Margin.Dense);
        // The For expression ties this input to Deduction.Description, so messages from the form's
        // Validation function appear under the matching field.
        builder.AddComponentParameter(23, "For", (System.Linq.Expressions.Expression<Func<string>>)(() => Deduction.Description));
        builder.AddComponentParameter(24, "Required", true);
        // Immediate pushes each keystroke through ValueChanged rather than waiting for blur, so
        // Deduction and any validation stay current while typing.
        builder.AddComponentParameter(25, "Immediate", true);
        builder.AddComponentParameter(26, "Value", Deduction.Description);
        builder.AddComponentParameter(27, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => Deduction.Description = value));
        builder.CloseComponent();
    }

    private void BuildStartDatePicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(33);
        builder.AddComponentParameter(34, "Label", "Start Date");
        builder.AddComponentParameter(35, "PickerVariant", PickerVariant.Dialog);
        builder.AddComponentParameter(36, "Required", true);
        builder.AddComponentParameter(37, "For", (System.Linq.Expressions.Expression<Func<DateTime?>>)(() => Deduction.EffectiveStart));
        builder.AddComponentParameter(38, "DateFormat", "MMM dd, yyyy");
        builder.AddComponentParameter(39, "Variant", Variant.Outlined);
        builder.AddComponentParameter(40, "Margin", Margin.Dense);
        // The chosen end date caps the start date. For example, with an end of Mar 10, later start
        // dates are not selectable. A null end leaves the start date unbounded.
        builder.AddComponentParameter(41, "MaxDate", Deduction.EffectiveEnd);
        builder.AddComponentParameter(42, "Date", Deduction.EffectiveStart);
        builder.AddComponentParameter(43, "DateChanged",
            EventCallback.Factory.Create<DateTime?>(this, value => Deduction.EffectiveStart = value));
        builder.CloseComponent();
    }

    private void BuildEndDatePicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(49);
        builder.AddComponentParameter(50, "Label", "End Date (optional)");
        builder.AddComponentParameter(51, "PickerVariant", PickerVariant.Dialog);
        builder.AddComponentParameter(52, "For", (System.Linq.Expressions.Expression<Func<DateTime?>>)(() => Deduction.EffectiveEnd));
        builder.AddComponentParameter(53, "AutoClose", true);
        builder.AddComponentParameter(54, "DateFormat", "MMM dd, yyyy");
        builder.AddComponentParameter(55, "Variant", Variant.Outlined);
        builder.AddComponentParameter(56, "Margin", Margin.Dense);
        // The mirror of the start picker's MaxDate: the end date cannot be picked before the
        // chosen start.
        builder.AddComponentParameter(57, "MinDate", Deduction.EffectiveStart);
        builder.AddComponentParameter(58, "Date", Deduction.EffectiveEnd);
        builder.AddComponentParameter(59, "DateChanged",
            EventCallback.Factory.Create<DateTime?>(this, value => Deduction.EffectiveEnd = value));
        // Replaces the picker's action row with a single Clear button; the context argument is not
        // used. The button calls ClearAsync on the captured _endPicker reference, which is how the
        // optional end date can be emptied again after one was chosen.
        builder.AddAttribute(60, "PickerActions", (RenderFragment<MudPicker<DateTime?>>)(context => actions =>
        {
            actions.OpenComponent<MudButton>(61);
            actions.AddComponentParameter(62, "OnClick",
                EventCallback.Factory.Create<MouseEventArgs>(this, () => _endPicker.ClearAsync(true)));
            actions.AddAttribute(63, "ChildContent", (RenderFragment)(button => button.AddContent(64, "Clear")));
            actions.CloseComponent();
        }));
        // The capture runs after this picker renders, so _endPicker is assigned before its Clear
        // button can be clicked.
        builder.AddComponentReferenceCapture(65, value => _endPicker = (MudDatePicker)value);
        builder.CloseComponent();
    }

    private void BuildAmountOrPercentField(RenderTreeBuilder builder)
    {
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "d-flex align-center w-100");

        // Only one of the two numeric inputs is rendered per pass. The hidden value (Amount or
        // Percent) is left on Miscellaneous as it was. Because the callbacks are created with this
        // component as receiver, toggling ShowAmount re-renders the component and swaps the field.
        if (Deduction.Miscellaneous.ShowAmount)
        {
            builder.OpenComponent<MudNumericField<decimal?>>(73);
            builder.AddComponentParameter(74, "Label", "Deduction Amount");
            builder.AddComponentParameter(75, "Required", true);
            builder.AddComponentParameter(76, "Immediate", true);
            // Min is cast to decimal? to match the field's generic type. A bare decimal would not
            // match the parameter's type when it is assigned.
            builder.AddComponentParameter(77, "Min", (decimal?)0m);
            builder.AddComponentParameter(78, "For", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => Deduction.Miscellaneous.Amount));
            builder.AddComponentParameter(79, "Variant", Variant.Outlined);
            builder.AddComponentParameter(80, "Margin", Margin.Dense);
            builder.AddComponentParameter(81, "HideSpinButtons", true);
            builder.AddComponentParameter(82, "AdornmentText", "$");
            builder.AddComponentParameter(83, "AdornmentColor", Color.Primary);
            builder.AddComponentParameter(84, "Adornment", Adornment.Start);
            builder.AddComponentParameter(85, "Value", Deduction.Miscellaneous.Amount);
            builder.AddComponentParameter(86, "ValueChanged",
                EventCallback.Factory.Create<decimal?>(this, value => Deduction.Miscellaneous.Amount = value));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<MudNumericField<double?>>(87);
            builder.AddComponentParameter(88, "Label", "Deduction Percent");
            builder.AddComponentParameter(89, "Required", true);
            builder.AddComponentParameter(90, "Immediate", true);
            // Percent is entered on a 0–100 scale, so 12.5 means twelve and a half percent, not a
            // fraction of 1.
            builder.AddComponentParameter(91, "Min", (double?)0d);
            builder.AddComponentParameter(92, "Max", (double?)100d);
            builder.AddComponentParameter(93, "For", (System.Linq.Expressions.Expression<Func<double?>>)(() => Deduction.Miscellaneous.Percent));
            builder.AddComponentParameter(94, "Variant", Variant.Outlined);
            builder.AddComponentParameter(95, "Margin", Margin.Dense);
            builder.AddComponentParameter(96, "HideSpinButtons", true);
            builder.AddComponentParameter(97, "AdornmentText", "%");
            builder.AddComponentParameter(98, "AdornmentColor", Color.Primary);
            builder.AddComponentParameter(99, "Adornment", Adornment.End);
            builder.AddComponentParameter(100, "Value", Deduction.Miscellaneous.Percent);
            builder.AddComponentParameter(101, "ValueChanged",
                EventCallback.Factory.Create<double?>(this, value => Deduction.Miscellaneous.Percent = value));
            builder.CloseComponent();
        }

        // The checkbox is bound to ShowAmount. When checked, the dollar Amount field shows; when
        // unchecked, the Percent field shows.
        builder.OpenComponent<MudTooltip>(102);
        builder.AddComponentParameter(103, "Text", "Deduct a percent");
        builder.AddAttribute(104, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudCheckBox<bool>>(105);
            tooltip.AddComponentParameter(106, "Class", "ml-4");
            tooltip.AddComponentParameter(107, "Color", Color.Primary);
            tooltip.AddComponentParameter(108, "Value", Deduction.Miscellaneous.ShowAmount);
            tooltip.AddComponentParameter(109, "ValueChanged",
                EventCallback.Factory.Create<bool>(this, value => Deduction.Miscellaneous.ShowAmount = value));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// The cap is optional: unlike the amount fields it sets no Required and no Min. Its value is
    /// stored in Miscellaneous.TotalAmount.
    /// </summary>
    private void BuildCapField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudNumericField<decimal?>>(115);
        builder.AddComponentParameter(116, "Label", "Deduction Cap (Optional)");
        builder.AddComponentParameter(117, "Immediate", true);
        builder.AddComponentParameter(118, "For", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => Deduction.Miscellaneous.TotalAmount));
        builder.AddComponentParameter(119, "Variant", Variant.Outlined);
        builder.AddComponentParameter(120, "Margin", Margin.Dense);
        builder.AddComponentParameter(121, "HideSpinButtons", true);
        builder.AddComponentParameter(122, "AdornmentText", "$");
        builder.AddComponentParameter(123, "AdornmentColor", Color.Primary);
        builder.AddComponentParameter(124, "Adornment", Adornment.Start);
        builder.AddComponentParameter(125, "Value", Deduction.Miscellaneous.TotalAmount);
        builder.AddComponentParameter(126, "ValueChanged",
            EventCallback.Factory.Create<decimal?>(this, value => Deduction.Miscellaneous.TotalAmount = value));
        builder.CloseComponent();
    }
}
