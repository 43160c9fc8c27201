/*
 * Renders a MudBlazor form that edits an AddEarningCodeRequest in place: a name text field and an
 * earning-type select, validated by the request's own Validator, followed by a SubmitFormButton
 * placed outside the form. Each field's ValueChanged callback writes straight back into the bound
 * request, so the parent that supplied EarningCodeRequest sees edits with no copy step.
 * OnSubmitAsync and ButtonText go to the button unchanged, together with the request's
 * ValidationResult.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using PRIVETEC.Shared.Extensions;
using PRIVETEC.Shared.Payroll.Earning;
using PRIVETEC.Shared.Payroll.Earnings;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.EarningCode.Forms;

public class EarningCodeForm : ComponentBase
{
    /// <summary>
    /// Has no default and is dereferenced unconditionally while rendering, so the parent must
    /// supply it before the first render.
    /// </summary>
    [Parameter] public AddEarningCodeRequest EarningCodeRequest { get; set; }
    [Parameter] public Func<Task> OnSubmitAsync { get; set; } = null!;
    [Parameter] public string ButtonText { get; set; } = null!;

    /// <summary>
    /// Recomputed on every access, so each render filters the enum values again; a value appears
    /// only if AllowAsEarningCodeType returns true and its Category is anything other than
    /// "Hidden".
    /// </summary>
    public IEnumerable<CheckEarningType> AvailableEarningTypes => Enum.GetValues<CheckEarningType>()
        .Where(x => x.AllowAsEarningCodeType() && x.Category() != "Hidden");

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed per call site so Blazor's diff can match nodes between
        // renders, and they stay distinct across this method and the two field builders below.
        builder.OpenComponent<MudForm>(0);
        builder.AddComponentParameter(1, "Model", EarningCodeRequest);
        builder.AddComponentParameter(2, "Validation", EarningCodeRequest.Validator);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(form =>
        {
            form.OpenComponent<MudText>(4);
            form.AddComponentParameter(5, "Class", "fw-bold");
            form.AddComponentParameter(6, "Typo", Typo.subtitle1);
            form.AddComponentParameter(7, "ChildContent",
                (RenderFragment)(text => text.AddContent(8, "General Information")));
            form.CloseComponent();

            form.OpenComponent<MudDivider>(10);
            form.AddComponentParameter(11, "Class", "mt-1 mb-4");
            form.CloseComponent();

            form.OpenComponent<MudGrid>(13);
            form.AddComponentParameter(14, "Class", "mb-12");
            form.AddComponentParameter(15, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(16);
                grid.AddComponentParameter(17, "xs", 12);
                grid.AddComponentParameter(18, "ChildContent", (RenderFragment)BuildNameField);
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(29);
                grid.AddComponentParameter(30, "xs", 12);
                grid.AddComponentParameter(31, "ChildContent", (RenderFragment)BuildTypeField);
                grid.CloseComponent();
            }));
            form.CloseComponent();
        }));
        builder.CloseComponent();

        // The submit wrapper comes after the MudForm is closed, so it is a sibling rather than a
        // child, and it gets the request's ValidationResult rather than the form instance.
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "mt-auto");
        builder.OpenComponent<SubmitFormButton>(49);
        builder.AddComponentParameter(50, "ValidationResult", EarningCodeRequest.ValidationResult);
        builder.AddComponentParameter(51, "ButtonText", ButtonText);
        builder.AddComponentParameter(52, "OnSubmitAsync", OnSubmitAsync);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildNameField(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudTextField<string>>(19);
        builder.AddComponentParameter(20, "Label", "Name");
        builder.AddComponentParameter(21, "Variant", Variant.Outlined);
        builder.AddComponentParameter(22, "Margin", Margin.Dense);
        // The For expression points MudBlazor at the Name property, which it uses to tie this
        // field to the form's validation of that property.
        builder.AddComponentParameter(23, "For", (Expression<Func<string>>)(() => EarningCodeRequest.Name));
        // Immediate updates the value on each keystroke instead of on blur, so validation and the
        // bound request stay current while typing.
        builder.AddComponentParameter(24, "Immediate", true);
        builder.AddComponentParameter(25, "Required", true);
        builder.AddComponentParameter(26, "Value", EarningCodeRequest.Name);
        builder.AddComponentParameter(27, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => EarningCodeRequest.Name = value));
        builder.CloseComponent();
    }

    private void BuildTypeField(RenderTreeBuilder builder)
    {
        // The select's type is nullable so a request whose Type is still null shows no selection
        // instead of the enum's first value.
        builder.OpenComponent<MudSelect<CheckEarningType?>>(32);
        builder.AddComponentParameter(33, "Label", "Earning Type");
        builder.AddComponentParameter(34, "Variant", Variant.Outlined);
        builder.AddComponentParameter(35, "Margin", Margin.Dense);
        builder.AddComponentParameter(36, "For", (Expression<Func<CheckEarningType?>>)(() => EarningCodeRequest.Type));
        builder.AddComponentParameter(37, "Immediate", true);
        builder.AddComponentParameter(38, "Required", true);
        builder.AddComponentParameter(39, "Value", EarningCodeRequest.Type);
        builder.AddComponentParameter(40, "ValueChanged",
            EventCallback.Factory.Create<CheckEarningType?>(this, value => EarningCodeRequest.Type = value));
        builder.AddComponentParameter(41, "ChildContent", (RenderFragment)(select =>
        {
            // One item per allowed type; reusing sequence 42 inside the loop is the usual Blazor
            // pattern, since every iteration is the same call site.
            foreach (var type in AvailableEarningTypes)
            {
                select.OpenComponent<MudSelectItem<CheckEarningType?>>(42);
                // Cast to the nullable type so the item value matches the select's generic
                // parameter and compares equal to EarningCodeRequest.Type.
                select.AddComponentParameter(43, "Value", (CheckEarningType?)type);
                select.AddComponentParameter(44, "ChildContent",
                    (RenderFragment)(item => item.AddContent(45, type.Description())));
                select.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
