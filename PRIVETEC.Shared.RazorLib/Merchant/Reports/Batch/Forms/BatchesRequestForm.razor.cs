/*
 * Builds a MudForm for editing a batches request, followed by a submit button. The form holds an
 * optional batch-type dropdown, a date-range picker, separate after and before date pickers, and
 * minimum and maximum amount fields. Each input writes straight into the BatchesRequest parameter
 * through its ValueChanged callback, so the caller's instance is changed in place. The range
 * picker and the two single-date pickers share BatchDateAfter and BatchDateBefore. SearchRange
 * converts between those DateOnly fields and the DateTime values the range picker uses. The paired
 * date pickers and amount fields pass each other's current value as their limit.
 */
using PRIVETEC.Shared.Enums.Garridex;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.RazorLib.Controls;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.ComponentModel.DataAnnotations;

namespace PRIVETEC.Shared.RazorLib.Merchant.Reports.Batch.Forms;

public class BatchesRequestForm : ComponentBase
{
	/// <summary>
	/// Owned by the caller and edited in place. Its Validator drives the MudForm's validation.
	/// </summary>
	[Parameter, EditorRequired] public PRIVETEC.Shared.Merchant.Batch.BatchesRequest BatchesRequest { get; set; }
	[Parameter, EditorRequired] public Func<Task> OnSubmitAsync { get; set; }
	[Parameter, EditorRequired] public string ButtonText { get; set; }
	[Parameter] public bool ShowBusinesses { get; set; }
	/// <summary>
	/// When true, the dropdown's MudItem is not emitted at all, and its sequence numbers go unused.
	/// </summary>
	[Parameter] public bool HideBatchType { get; set; }

    /// <summary>
    /// Null when the request has no lower date bound, which gives the DateRange an open start.
    /// </summary>
    private DateTime? DateAfter => BatchesRequest.BatchDateAfter?.ToDateTimeZeroed();
    private DateTime? DateBefore => BatchesRequest.BatchDateBefore?.ToDateTimeZeroed();

    /// <summary>
    /// Rebuilt from the request on every read. The setter splits a picked range back into the two
    /// DateOnly fields: a range with Start set and End null sets BatchDateAfter and clears
    /// BatchDateBefore.
    /// </summary>
    private DateRange SearchRange
	{
		get => new DateRange(DateAfter, DateBefore);
        set
        {
            BatchesRequest.BatchDateAfter = value.Start?.ToDateOnly();
            BatchesRequest.BatchDateBefore = value.End?.ToDateOnly();
        }
    }

	/// <summary>
	/// Uses the nullable item type so the clearable dropdown binds to the nullable BatchType on the
	/// request.
	/// </summary>
	private List<BatchType?> _batchTypeItems = new()
    {
        BatchType.D,
        BatchType.C
    };

    /// <summary>
    /// Sequence numbers are fixed literals per element, so Blazor can diff renders correctly. When
    /// adding elements, give each one a new, unchanging number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", BatchesRequest);
        builder.AddComponentParameter(2, "Validation", BatchesRequest.Validator);
        builder.AddAttribute(3, "ChildContent", new RenderFragment(BuildFormContent));
        builder.CloseComponent();

        // Jumps to 70 so the submit area sits after every number used by the form and grid
        // builders.
        builder.AddMarkupContent(70, "\n\n");
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "mt-auto py-2");
        builder.OpenComponent<FormSubmissionButton>(73);
        // Gets the same request object, so submission sees every edit made by the inputs above.
        builder.AddComponentParameter(74, "ValidatableObject", BatchesRequest);
        builder.AddComponentParameter(75, "OnSubmitAsync", OnSubmitAsync);
        builder.AddComponentParameter(76, "ButtonText", ButtonText);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildFormContent(RenderTreeBuilder form)
    {
        form.OpenComponent<MudText>(4);
        form.AddComponentParameter(5, "Class", "fw-bold");
        form.AddComponentParameter(6, "Typo", Typo.subtitle1);
        form.AddAttribute(7, "ChildContent", new RenderFragment(text => text.AddContent(8, "Search Parameters")));
        form.CloseComponent();
        form.AddMarkupContent(9, "\n    ");

        form.OpenComponent<MudDivider>(10);
        form.AddComponentParameter(11, "Class", "mt-1 mb-4");
        form.CloseComponent();
        form.AddMarkupContent(12, "\n    ");

        form.OpenComponent<MudGrid>(13);
        form.AddComponentParameter(14, "Class", "mb-12");
        form.AddAttribute(15, "ChildContent", new RenderFragment(BuildGridContent));
        form.CloseComponent();
    }

    private void BuildGridContent(RenderTreeBuilder grid)
    {
        if (!HideBatchType)
        {
            AddItem(grid, 16, 12, item =>
            {
                item.OpenComponent<DropdownControl<BatchType?>>(19);
                item.AddComponentParameter(20, "Label", "Batch Type");
                // Shows each option through the Description extension on Enum rather than its
                // member name.
                item.AddComponentParameter(21, "DisplayFunc", new Func<BatchType?, string>(i => ((Enum)i).Description()));
                item.AddComponentParameter(22, "Items", _batchTypeItems);
                item.AddComponentParameter(23, "Clearable", true);
                item.AddComponentParameter(24, "Value", BatchesRequest.BatchType);
                // Stores the chosen type, or null when the dropdown is cleared.
                item.AddComponentParameter(25, "ValueChanged", EventCallback.Factory.Create<BatchType?>(this, value => { BatchesRequest.BatchType = value; }));
                item.CloseComponent();
            });
        }

        AddItem(grid, 26, 12, item =>
        {
            item.OpenComponent<DateRangePicker>(29);
            item.AddComponentParameter(30, "Label", "Batches Search Range");
            // Caps the range at today's date on the local clock.
            item.AddComponentParameter(31, "MaximumDate", (DateTime?)DateTime.Today);
            item.AddComponentParameter(32, "Value", SearchRange);
            // Assigning SearchRange sets both request dates at once, so the single-date pickers
            // show the new bounds on the next render.
            item.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<DateRange>(this, value => { SearchRange = value; }));
            item.CloseComponent();
        });
        grid.AddMarkupContent(34, "\n        ");

        AddItem(grid, 35, 6, item =>
        {
            item.OpenComponent<DateOnlyPicker>(38);
            item.AddComponentParameter(39, "Label", "Batches After");
            // The upper limit is the current before-date, or today when none is set. For example,
            // a before-date of day D lets the after-date go up to D.
            item.AddComponentParameter(40, "MaximumDate", (DateOnly?)(BatchesRequest.BatchDateBefore ?? DateTime.Today.ToDateOnly()));
            item.AddComponentParameter(41, "Value", BatchesRequest.BatchDateAfter);
            item.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => { BatchesRequest.BatchDateAfter = value; }));
            item.CloseComponent();
        });
        grid.AddMarkupContent(43, "\n        ");

        AddItem(grid, 44, 6, item =>
        {
            item.OpenComponent<DateOnlyPicker>(47);
            item.AddComponentParameter(48, "Label", "Batches Before");
            // The lower limit is the current after-date or, when none is set, today. With no
            // after-date chosen, only dates from today on are offered.
            item.AddComponentParameter(49, "MinimumDate", (DateOnly?)(BatchesRequest.BatchDateAfter ?? DateTime.Today.ToDateOnly()));
            item.AddComponentParameter(50, "Value", BatchesRequest.BatchDateBefore);
            item.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<DateOnly?>(this, value => { BatchesRequest.BatchDateBefore = value; }));
            item.CloseComponent();
        });
        grid.AddMarkupContent(52, "\n        ");

        AddItem(grid, 53, 6, item =>
        {
            item.OpenComponent<NumericField>(56);
            item.AddComponentParameter(57, "Label", "Minimum Amount");
            // Each amount field is bounded by the other's current value: the minimum by the
            // maximum here, and the maximum by the minimum below. A null partner value is passed
            // through as null.
            item.AddComponentParameter(58, "MaxValue", BatchesRequest.MaximumAmount);
            item.AddComponentParameter(59, "Value", BatchesRequest.MinimumAmount);
            item.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { BatchesRequest.MinimumAmount = value; }));
            item.CloseComponent();
        });
        grid.AddMarkupContent(61, "\n        ");

        AddItem(grid, 62, 6, item =>
        {
            item.OpenComponent<NumericField>(65);
            item.AddComponentParameter(66, "Label", "Maximum Amount");
            item.AddComponentParameter(67, "MinValue", BatchesRequest.MinimumAmount);
            item.AddComponentParameter(68, "Value", BatchesRequest.MaximumAmount);
            item.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { BatchesRequest.MaximumAmount = value; }));
            item.CloseComponent();
        });
    }

    /// <summary>
    /// Wraps content in a MudItem spanning xs grid columns. It uses sequence, sequence+1 and
    /// sequence+2, which is why each caller leaves a gap of three before the inner component's own
    /// number, e.g. 16 then 19, or 26 then 29.
    /// </summary>
    private static void AddItem(RenderTreeBuilder grid, int sequence, int xs, RenderFragment content)
    {
        grid.OpenComponent<MudItem>(sequence);
        grid.AddComponentParameter(sequence + 1, "xs", xs);
        grid.AddAttribute(sequence + 2, "ChildContent", content);
        grid.CloseComponent();
    }
}
