/*
 * A Blazor component, built by hand with RenderTreeBuilder, that renders a filter form for a
 * payroll listing request. It also renders a submit button. Every control reads its current value
 * from the GetAllPayrollRequest parameter. Its ValueChanged callback assigns the edit straight
 * back onto that same object, so the parent holding the request sees the change. The managed
 * filter goes through a three-way private enum that maps to and from the request's nullable
 * Managed flag. The two date pickers each bound the other's range. Submission is not handled here:
 * the button gets the request's ValidationResult and the parent's OnSubmitAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using MudBlazor;
using PRIVETEC.Shared.Requests.Payroll;
using PRIVETEC.Shared.Enums.Check;
using PRIVETEC.Shared.Extensions;
using System.Threading.Tasks;
using System;
using System.ComponentModel;

namespace PRIVETEC.Shared.RazorLib.Payroll.Forms;

public class GetAllPayrollsRequestForm : ComponentBase
{
    /// <summary>
    /// Renders a full weekday name, a three-letter month, a two-digit day and a four-digit year;
    /// both date pickers share it.
    /// </summary>
    private const string DateFormat = "dddd, MMM dd, yyyy";

    /// <summary>
    /// Declared non-null with null!, so the parent must supply it; every builder below dereferences
    /// it without a null check.
    /// </summary>
    [Parameter]
    public GetAllPayrollRequest GetAllPayrollRequest { get; set; } = null!;

    /// <summary>
    /// Not called here; it is passed through unchanged to SubmitFormButton.
    /// </summary>
    [Parameter]
    public Func<Task> OnSubmitAsync { get; set; } = null!;

    [Parameter]
    public string ButtonText { get; set; } = null!;

    /// <summary>
    /// Maps the request's nullable bool onto the enum: null gives AllPayrolls, true gives Managed
    /// and false gives NotManaged. The setter reverses this, so a value survives a round trip
    /// through the select.
    /// </summary>
    private ManagedFilter ManagedFilterItem
    {
        get
        {
            return GetAllPayrollRequest.Managed.HasValue
                ? GetAllPayrollRequest.Managed.Value
                    ? ManagedFilter.Managed
                    : ManagedFilter.NotManaged
                : ManagedFilter.AllPayrolls;
        }
        set
        {
            // The `{ }` pattern matches any value of this non-nullable enum, so the when clauses
            // make the choice; the discard arm turns any value outside the three named members
            // into null, the same as AllPayrolls.
            GetAllPayrollRequest.Managed = value switch
            {
                { } when value == ManagedFilter.AllPayrolls => null,
                { } when value == ManagedFilter.Managed => true,
                { } when value == ManagedFilter.NotManaged => false,
                _ => null
            };
        }
    }

    /// <summary>
    /// Sequence numbers 0 to 10 are fixed per source position so the diff can match frames across
    /// renders. Each nested RenderFragment below restarts at 0 because it has its own sequence
    /// space.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.OpenComponent<MudGrid>(1);
        builder.AddComponentParameter(2, "Class", "mb-14");
        // The grid calls BuildGridItems whenever it renders its child content, so the controls
        // read the request's current values at that time.
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildGridItems);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(4, "\n\n");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "mt-auto");
        builder.OpenComponent<SubmitFormButton>(7);
        // Passed on every render, so the button sees whatever ValidationResult the request holds
        // when this component re-renders.
        builder.AddComponentParameter(8, "ValidationResult", GetAllPayrollRequest.ValidationResult);
        builder.AddComponentParameter(9, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(10, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Lays out five cells: the four filters take half a row from the sm breakpoint up and a full
    /// row on xs, while the checkbox cell always spans the whole row.
    /// </summary>
    private void BuildGridItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "sm", 6);
        builder.AddComponentParameter(2, "xs", 12);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildManagedFilterSelect);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n        ");

        builder.OpenComponent<MudItem>(5);
        builder.AddComponentParameter(6, "sm", 6);
        builder.AddComponentParameter(7, "xs", 12);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildPayrollTypeSelect);
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n        ");

        builder.OpenComponent<MudItem>(10);
        builder.AddComponentParameter(11, "sm", 6);
        builder.AddComponentParameter(12, "xs", 12);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildPaydayAfterPicker);
        builder.CloseComponent();
        builder.AddMarkupContent(14, "\n        ");

        builder.OpenComponent<MudItem>(15);
        builder.AddComponentParameter(16, "sm", 6);
        builder.AddComponentParameter(17, "xs", 12);
        builder.AddAttribute(18, "ChildContent", (RenderFragment)BuildPaydayBeforePicker);
        builder.CloseComponent();
        builder.AddMarkupContent(19, "\n        ");

        builder.OpenComponent<MudItem>(20);
        builder.AddComponentParameter(21, "xs", 12);
        builder.AddAttribute(22, "ChildContent", (RenderFragment)BuildAmendmentCheckBox);
        builder.CloseComponent();
    }

    private void BuildManagedFilterSelect(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudSelect<ManagedFilter>>(0);
        builder.AddComponentParameter(1, "Label", "Managed Filter");
        builder.AddComponentParameter(2, "Margin", Margin.Dense);
        builder.AddComponentParameter(3, "Variant", Variant.Outlined);
        builder.AddComponentParameter(4, "AnchorOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(5, "TransformOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(6, "Value", ManagedFilterItem);
        // The callback is created with this component as receiver, so after the setter runs this
        // component re-renders and the getter re-reads Managed.
        builder.AddComponentParameter(7, "ValueChanged",
            EventCallback.Factory.Create<ManagedFilter>(this, value => ManagedFilterItem = value));
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(items =>
        {
            // Enum.GetValues returns members in ascending value order, so the options appear as
            // All Payrolls, Managed, Not Managed. Each option is labelled with its Description()
            // text.
            foreach (var managedFilter in Enum.GetValues<ManagedFilter>())
            {
                // Reusing sequences 0 to 2 on every loop pass is fine because they come from the
                // same source position.
                items.OpenComponent<MudSelectItem<ManagedFilter>>(0);
                items.AddComponentParameter(1, "Value", managedFilter);
                items.AddAttribute(2, "ChildContent",
                    (RenderFragment)(content => content.AddContent(0, managedFilter.Description())));
                items.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    private void BuildPayrollTypeSelect(RenderTreeBuilder builder)
    {
        // The nullable item type lets Clearable reset the value to null, which leaves the
        // request's Type unset.
        builder.OpenComponent<MudSelect<CheckPayrollType?>>(0);
        builder.AddComponentParameter(1, "Label", "Payroll Type");
        builder.AddComponentParameter(2, "Margin", Margin.Dense);
        builder.AddComponentParameter(3, "Variant", Variant.Outlined);
        builder.AddComponentParameter(4, "AnchorOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(5, "TransformOrigin", Origin.BottomCenter);
        builder.AddComponentParameter(6, "Clearable", true);
        builder.AddComponentParameter(7, "Value", GetAllPayrollRequest.Type);
        builder.AddComponentParameter(8, "ValueChanged",
            EventCallback.Factory.Create<CheckPayrollType?>(this, value => GetAllPayrollRequest.Type = value));
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(items =>
        {
            // Only Regular and OffCycle are offered as options; sequence 3 is taken by the
            // whitespace markup between them.
            items.OpenComponent<MudSelectItem<CheckPayrollType?>>(0);
            items.AddComponentParameter(1, "Value", (CheckPayrollType?)CheckPayrollType.Regular);
            items.AddAttribute(2, "ChildContent",
                (RenderFragment)(content => content.AddContent(0, CheckPayrollType.Regular.Description())));
            items.CloseComponent();
            items.AddMarkupContent(3, "\n                ");
            items.OpenComponent<MudSelectItem<CheckPayrollType?>>(4);
            items.AddComponentParameter(5, "Value", (CheckPayrollType?)CheckPayrollType.OffCycle);
            items.AddAttribute(6, "ChildContent",
                (RenderFragment)(content => content.AddContent(0, CheckPayrollType.OffCycle.Description())));
            items.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Limits the picker's MaxDate to PaydayBefore, or to today when PaydayBefore is null. This
    /// stops the lower bound from passing the upper one or falling in the future.
    /// </summary>
    private void BuildPaydayAfterPicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Label", "Payday After");
        builder.AddComponentParameter(2, "HelperText", "Include payrolls on or after date");
        builder.AddComponentParameter(3, "Clearable", true);
        builder.AddComponentParameter(4, "Variant", Variant.Outlined);
        builder.AddComponentParameter(5, "Margin", Margin.Dense);
        builder.AddComponentParameter(6, "DateFormat", DateFormat);
        builder.AddComponentParameter(7, "PickerVariant", PickerVariant.Dialog);
        // For example, with PaydayBefore unset, MaxDate is today. Once a Before date is picked,
        // After cannot go past it.
        builder.AddComponentParameter(8, "MaxDate", (DateTime?)(GetAllPayrollRequest.PaydayBefore ?? DateTime.Today));
        builder.AddComponentParameter(9, "Date", GetAllPayrollRequest.PaydayAfter);
        builder.AddComponentParameter(10, "DateChanged",
            EventCallback.Factory.Create<DateTime?>(this, value => GetAllPayrollRequest.PaydayAfter = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// Mirrors the After picker. Here PaydayAfter is the lower limit and today is the upper one, so
    /// a choice made through both pickers keeps After ≤ Before ≤ today.
    /// </summary>
    private void BuildPaydayBeforePicker(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDatePicker>(0);
        builder.AddComponentParameter(1, "Label", "Payday Before");
        builder.AddComponentParameter(2, "HelperText", "Include payrolls on or before date");
        builder.AddComponentParameter(3, "Clearable", true);
        builder.AddComponentParameter(4, "Variant", Variant.Outlined);
        builder.AddComponentParameter(5, "Margin", Margin.Dense);
        builder.AddComponentParameter(6, "DateFormat", DateFormat);
        builder.AddComponentParameter(7, "PickerVariant", PickerVariant.Dialog);
        // A null PaydayAfter passes a null MinDate, so clearing the After date removes the lower
        // limit on this picker.
        builder.AddComponentParameter(8, "MinDate", GetAllPayrollRequest.PaydayAfter);
        // The limits only restrict what the pickers let the user choose; a request that arrives
        // with out-of-range dates is not adjusted here.
        builder.AddComponentParameter(9, "MaxDate", (DateTime?)DateTime.Today);
        builder.AddComponentParameter(10, "Date", GetAllPayrollRequest.PaydayBefore);
        builder.AddComponentParameter(11, "DateChanged",
            EventCallback.Factory.Create<DateTime?>(this, value => GetAllPayrollRequest.PaydayBefore = value));
        builder.CloseComponent();
    }

    private void BuildAmendmentCheckBox(RenderTreeBuilder builder)
    {
        // A two-state checkbox bound directly to ShowAmendmentPayrolls; each toggle writes the new
        // bool onto the request.
        builder.OpenComponent<MudCheckBox<bool>>(0);
        builder.AddComponentParameter(1, "Label", "Show Amendment Payrolls");
        builder.AddComponentParameter(2, "Color", Color.Info);
        builder.AddComponentParameter(3, "Size", Size.Medium);
        builder.AddComponentParameter(4, "Value", GetAllPayrollRequest.ShowAmendmentPayrolls);
        builder.AddComponentParameter(5, "ValueChanged",
            EventCallback.Factory.Create<bool>(this, value => GetAllPayrollRequest.ShowAmendmentPayrolls = value));
        builder.CloseComponent();
    }

    /// <summary>
    /// Exists only for the select. AllPayrolls has the underlying value 0, so
    /// default(ManagedFilter) maps to a null Managed. The declaration order sets the order of the
    /// options.
    /// </summary>
    private enum ManagedFilter
    {
        [Description("All Payrolls")]
        AllPayrolls,
        [Description("Managed")]
        Managed,
        [Description("Not Managed")]
        NotManaged
    }
}
