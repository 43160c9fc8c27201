/*
 * Renders a two-section MudBlazor form that edits the pay schedule request passed in as a
 * parameter, writing each field change straight back into that request object. The date pickers
 * work with DateTime? while the request stores DateOnly?, so three wrapper properties convert in
 * both directions. The chosen frequency drives the layout: Semimonthly narrows the date columns
 * and adds a second payday picker whose selectable range comes from the validator and depends on
 * the first payday. Below the form, a submit button receives the request's validation result and
 * the caller's submit callback.
 */
using System.Linq.Expressions;
using PRIVETEC.Shared.DTOs.Check.Company;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.PaySchedule;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.PaySchedule.Forms;

public class PayScheduleForm : ComponentBase
{
    /// <summary>
    /// Assigned only by the reference capture inside the Semimonthly branch, and read only by that
    /// picker's own Clear button. The button exists inside the same picker, so the field has been
    /// captured by the time the button can be clicked.
    /// </summary>
    private MudDatePicker _secondPaydayPicker = null!;
    /// <summary>
    /// Shown as helper text under the Name field.
    /// </summary>
    private readonly string _nameHelper = "e.g. \"Salaried Employees\", \"Annual Bonuses\", or \"Weekly Payroll\"";

    /// <summary>
    /// The form edits this object in place rather than a copy, so the caller sees every change. It
    /// must be set before the first render because BuildRenderTree dereferences it directly.
    /// </summary>
    [Parameter] public IPayScheduleRequest PayScheduleRequest { get; set; } = null!;
    /// <summary>
    /// Forwarded unchanged to SubmitFormButton and not invoked here.
    /// </summary>
    [Parameter] public Func<Task> OnSubmitAsync { get; set; } = null!;
    [Parameter] public string ButtonText { get; set; } = null!;

    /// <summary>
    /// Column span at the sm breakpoint for the date pickers. Semimonthly shows three pickers at 4
    /// each, and other frequencies show two pickers at 6 each, so both fill a 12-column row. This
    /// must stay in step with the condition that adds the Second Payday picker.
    /// </summary>
    private int GridItemSize
    {
        get
        {
            if (PayScheduleRequest.Frequency == CheckPayFrequency.Semimonthly) return 4;
            return 6;
        }
    }

    /// <summary>
    /// Bridges the DateTime? used by MudDatePicker and the DateOnly? stored on the request. A null
    /// value passes through as null in both directions because of the ?. operator.
    /// </summary>
    public DateTime? FirstPeriodEnd
    {
        get { return PayScheduleRequest.FirstPeriodEnd?.ToDateTimeZeroed(); }
        set { PayScheduleRequest.FirstPeriodEnd = value?.ToDateOnly(); }
    }

    public DateTime? FirstPayday
    {
        get { return PayScheduleRequest.FirstPayday?.ToDateTimeZeroed(); }
        set { PayScheduleRequest.FirstPayday = value?.ToDateOnly(); }
    }

    public DateTime? SecondPayday
    {
        get { return PayScheduleRequest.SecondPayday?.ToDateTimeZeroed(); }
        set { PayScheduleRequest.SecondPayday = value?.ToDateOnly(); }
    }

    /// <summary>
    /// Each sequence number marks one fixed position in this tree, and Blazor diffs re-renders by
    /// them. They must stay constant and unique per position. Inside the frequency loop the same
    /// numbers repeat on each pass, which is expected because they mark the same source position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<MudForm>(0);
        // Binding Model and Validation to the request makes MudForm validate the request's own
        // fields with the request's own validator.
        __builder.AddComponentParameter(1, "Model", PayScheduleRequest);
        __builder.AddComponentParameter(2, "Validation", PayScheduleRequest.Validator);
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(formBuilder =>
        {
            formBuilder.OpenComponent<MudText>(4);
            formBuilder.AddComponentParameter(5, "Class", "fw-bold");
            formBuilder.AddComponentParameter(6, "Typo", Typo.subtitle1);
            formBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(8, "General Information")));
            formBuilder.CloseComponent();

            formBuilder.OpenComponent<MudDivider>(10);
            formBuilder.AddComponentParameter(11, "Class", "mt-1 mb-4");
            formBuilder.CloseComponent();

            formBuilder.OpenComponent<MudGrid>(13);
            formBuilder.AddComponentParameter(14, "Class", "mb-12");
            formBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(16);
                gridBuilder.AddComponentParameter(17, "sm", 6);
                gridBuilder.AddComponentParameter(18, "xs", 12);
                gridBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudTextField<string>>(20);
                    itemBuilder.AddComponentParameter(21, "Label", "Name");
                    itemBuilder.AddComponentParameter(22, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(23, "Margin", Margin.Dense);
                    // The For expression tells MudForm which model property this field represents,
                    // so validation messages for Name attach to this input.
                    itemBuilder.AddComponentParameter(24, "For", (Expression<Func<string>>)(() => PayScheduleRequest.Name));
                    itemBuilder.AddComponentParameter(25, "HelperText", _nameHelper);
                    itemBuilder.AddComponentParameter(26, "Required", true);
                    // Immediate pushes the value on every input rather than on blur, so the
                    // request and its validation track the text as it is typed.
                    itemBuilder.AddComponentParameter(27, "Immediate", true);
                    itemBuilder.AddComponentParameter(28, "Value", PayScheduleRequest.Name);
                    // The callback is created with this as its receiver, so the component
                    // re-renders after the assignment. The same holds for the other ValueChanged
                    // and DateChanged callbacks.
                    itemBuilder.AddComponentParameter(29, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, (string value) => PayScheduleRequest.Name = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(31);
                gridBuilder.AddComponentParameter(32, "sm", 6);
                gridBuilder.AddComponentParameter(33, "xs", 12);
                gridBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    // The nullable enum type lets the select start empty while the request's
                    // Frequency is still null.
                    itemBuilder.OpenComponent<MudSelect<CheckPayFrequency?>>(35);
                    itemBuilder.AddComponentParameter(36, "Label", "Frequency");
                    itemBuilder.AddComponentParameter(37, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(38, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(39, "For", (Expression<Func<CheckPayFrequency?>>)(() => PayScheduleRequest.Frequency));
                    itemBuilder.AddComponentParameter(40, "Required", true);
                    itemBuilder.AddComponentParameter(41, "Immediate", true);
                    itemBuilder.AddComponentParameter(42, "Value", PayScheduleRequest.Frequency);
                    // After this assignment, the re-render reevaluates GridItemSize and the
                    // Semimonthly branch, so the date layout switches as soon as the frequency
                    // changes.
                    itemBuilder.AddComponentParameter(43, "ValueChanged",
                        EventCallback.Factory.Create<CheckPayFrequency?>(this, (CheckPayFrequency? value) => PayScheduleRequest.Frequency = value));
                    itemBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(selectBuilder =>
                    {
                        // Adds one option per enum member in declaration order, labelled with the
                        // member's Description() text.
                        foreach (var frequency in Enum.GetValues<CheckPayFrequency>())
                        {
                            selectBuilder.OpenComponent<MudSelectItem<CheckPayFrequency?>>(45);
                            // The cast matches the item's value type to
                            // MudSelect<CheckPayFrequency?>, so the selected item compares equal
                            // to the bound nullable value.
                            selectBuilder.AddComponentParameter(46, "Value", (CheckPayFrequency?)frequency);
                            selectBuilder.AddAttribute(47, "ChildContent", (RenderFragment)(optionBuilder => optionBuilder.AddContent(48, frequency.Description())));
                            selectBuilder.CloseComponent();
                        }
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            formBuilder.CloseComponent();

            formBuilder.OpenComponent<MudText>(50);
            formBuilder.AddComponentParameter(51, "Class", "fw-bold");
            formBuilder.AddComponentParameter(52, "Typo", Typo.subtitle1);
            formBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(54, "Schedule Information")));
            formBuilder.CloseComponent();

            formBuilder.OpenComponent<MudDivider>(56);
            formBuilder.AddComponentParameter(57, "Class", "mt-1 mb-4");
            formBuilder.CloseComponent();

            formBuilder.OpenComponent<MudGrid>(59);
            formBuilder.AddComponentParameter(60, "Class", "mb-12");
            formBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(62);
                // Recomputed on every render, so this and the First Payday column resize when the
                // frequency changes.
                gridBuilder.AddComponentParameter(63, "sm", GridItemSize);
                gridBuilder.AddComponentParameter(64, "xs", 12);
                gridBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudDatePicker>(66);
                    itemBuilder.AddComponentParameter(67, "Label", "First Period End");
                    // Displays the full weekday name, the abbreviated month, a two-digit day and a
                    // four-digit year.
                    itemBuilder.AddComponentParameter(68, "DateFormat", "dddd, MMM dd, yyyy");
                    itemBuilder.AddComponentParameter(69, "PickerVariant", PickerVariant.Dialog);
                    itemBuilder.AddComponentParameter(70, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(71, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(72, "Required", true);
                    // Reads through the wrapper property, so the request's DateOnly value is
                    // converted for the picker. DateChanged writes back through the same wrapper.
                    itemBuilder.AddComponentParameter(73, "Date", FirstPeriodEnd);
                    itemBuilder.AddComponentParameter(74, "DateChanged",
                        EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => FirstPeriodEnd = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                gridBuilder.OpenComponent<MudItem>(76);
                gridBuilder.AddComponentParameter(77, "sm", GridItemSize);
                gridBuilder.AddComponentParameter(78, "xs", 12);
                gridBuilder.AddAttribute(79, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudDatePicker>(80);
                    itemBuilder.AddComponentParameter(81, "Label", "First Payday");
                    itemBuilder.AddComponentParameter(82, "DateFormat", "dddd, MMM dd, yyyy");
                    itemBuilder.AddComponentParameter(83, "PickerVariant", PickerVariant.Dialog);
                    itemBuilder.AddComponentParameter(84, "Variant", Variant.Outlined);
                    itemBuilder.AddComponentParameter(85, "Margin", Margin.Dense);
                    itemBuilder.AddComponentParameter(86, "Required", true);
                    itemBuilder.AddComponentParameter(87, "Date", FirstPayday);
                    itemBuilder.AddComponentParameter(88, "DateChanged",
                        EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => FirstPayday = value));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();

                // The Second Payday picker appears only for Semimonthly. Hiding it does not by
                // itself change PayScheduleRequest.SecondPayday.
                if (PayScheduleRequest.Frequency == CheckPayFrequency.Semimonthly)
                {
                    gridBuilder.OpenComponent<MudItem>(89);
                    // A fixed 4 here is the value GridItemSize returns in this branch, keeping the
                    // three columns equal.
                    gridBuilder.AddComponentParameter(90, "sm", 4);
                    gridBuilder.AddComponentParameter(91, "xs", 12);
                    gridBuilder.AddAttribute(92, "ChildContent", (RenderFragment)(itemBuilder =>
                    {
                        itemBuilder.OpenComponent<MudDatePicker>(93);
                        itemBuilder.AddComponentParameter(94, "Label", "Second Payday");
                        itemBuilder.AddComponentParameter(95, "PickerVariant", PickerVariant.Dialog);
                        itemBuilder.AddComponentParameter(96, "DateFormat", "dddd, MMM dd, yyyy");
                        itemBuilder.AddComponentParameter(97, "Variant", Variant.Outlined);
                        itemBuilder.AddComponentParameter(98, "Margin", Margin.Dense);
                        // The bounds are recomputed from FirstPayday on each render. Changing
                        // First Payday re-renders the component and moves the allowed range for
                        // this picker.
                        itemBuilder.AddComponentParameter(99, "MinDate", CheckPayScheduleValidator.MinimumSecondPayday(FirstPayday));
                        itemBuilder.AddComponentParameter(100, "MaxDate", CheckPayScheduleValidator.MaximumSecondPayday(FirstPayday));
                        // Closes the dialog as soon as a date is picked, since the default action
                        // buttons are replaced below.
                        itemBuilder.AddComponentParameter(101, "AutoClose", true);
                        itemBuilder.AddComponentParameter(102, "HelperText", "Only required if not paying on the 15th and last day of month");
                        itemBuilder.AddComponentParameter(103, "Date", SecondPayday);
                        itemBuilder.AddComponentParameter(104, "DateChanged",
                            EventCallback.Factory.Create<DateTime?>(this, (DateTime? value) => SecondPayday = value));
                        // Replaces the picker's action area with a single Clear button. The
                        // context argument is not used, so the button reaches the picker through
                        // the captured field instead.
                        itemBuilder.AddAttribute(105, "PickerActions", (RenderFragment<MudPicker<DateTime?>>)(context => actionsBuilder =>
                        {
                            actionsBuilder.OpenComponent<MudButton>(106);
                            actionsBuilder.AddComponentParameter(107, "OnClick",
                                EventCallback.Factory.Create<MouseEventArgs>(this, () => _secondPaydayPicker.ClearAsync(true)));
                            actionsBuilder.AddAttribute(108, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(109, "Clear")));
                            actionsBuilder.CloseComponent();
                        }));
                        // Stores this picker instance for the Clear button. It is re-captured
                        // whenever the Semimonthly branch renders it again.
                        itemBuilder.AddComponentReferenceCapture(110, value => _secondPaydayPicker = (MudDatePicker)value);
                        itemBuilder.CloseComponent();
                    }));
                    gridBuilder.CloseComponent();
                }
            }));
            formBuilder.CloseComponent();
        }));
        __builder.CloseComponent();

        // The submit button sits outside MudForm, in a div whose mt-auto class pushes it to the
        // bottom of a flex container.
        __builder.OpenElement(112, "div");
        __builder.AddAttribute(113, "class", "mt-auto");
        __builder.OpenComponent<SubmitFormButton>(114);
        // Read from the request at render time, so the button receives the result as of the latest
        // re-render caused by a field change.
        __builder.AddComponentParameter(115, "ValidationResult", PayScheduleRequest.ValidationResult);
        __builder.AddComponentParameter(116, "OnSubmitAsync", OnSubmitAsync);
        __builder.AddComponentParameter(117, "ButtonText", ButtonText);
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
