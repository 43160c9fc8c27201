/*
 * Lays out one numbered question as a two-column row of grid items: the left item shows the number
 * in a small outlined avatar beside the question text, and the right item holds whatever input the
 * caller passes as child content. Setting HideQuestion suppresses the whole row. QuestionDate and
 * QuestionInt wrap this component and supply their own inputs as its content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class Question : ComponentBase
{
    [Parameter, EditorRequired] public RenderFragment ChildContent { get; set; }
	[Parameter, EditorRequired] public string QuestionNumber { get; set; }
	[Parameter, EditorRequired] public string QuestionText { get; set; }
	[Parameter, EditorRequired] public bool HideQuestion { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning before any frames are added renders nothing, including the caller's input, so
        // a hidden question takes up no grid space.
        if (HideQuestion) return;

        // The numeric arguments are sequence numbers that Blazor uses to match frames between
        // renders, so each must stay unique and fixed for its position in the code.
        builder.OpenComponent<MudItem>(0);
        builder.AddComponentParameter(1, "Class", "mb-8");
        // The widths 7 here and 5 on the answer item add up to 12 columns, so on medium screens
        // both sit on one row. At small size each item takes all 12 columns and they stack.
        builder.AddComponentParameter(2, "md", 7);
        builder.AddComponentParameter(3, "sm", 12);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenElement(5, "div");
            item.AddAttribute(6, "class", "d-flex align-center");

            item.OpenComponent<MudAvatar>(7);
            item.AddComponentParameter(8, "Class", "mt-0 mr-4");
            item.AddComponentParameter(9, "Size", Size.Small);
            item.AddComponentParameter(10, "Color", Color.Primary);
            item.AddComponentParameter(11, "Variant", Variant.Outlined);
            item.AddAttribute(12, "ChildContent", (RenderFragment)(avatar => avatar.AddContent(13, QuestionNumber)));
            item.CloseComponent();

            item.AddMarkupContent(14, "\n            ");

            item.OpenComponent<MudText>(15);
            item.AddComponentParameter(16, "Typo", Typo.body1);
            item.AddComponentParameter(17, "Class", "");
            item.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddContent(19, QuestionText)));
            item.CloseComponent();

            item.CloseElement();
        }));
        builder.CloseComponent();

        builder.AddMarkupContent(20, "\n    ");

        builder.OpenComponent<MudItem>(21);
        builder.AddComponentParameter(22, "md", 5);
        builder.AddComponentParameter(23, "sm", 12);
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(item =>
        {
            item.OpenElement(25, "div");
            item.AddAttribute(26, "class", "d-flex justify-content-right align-center");
            // The spacer takes up the free width in the flex row, which pushes the child content
            // to the right edge.
            item.OpenComponent<MudSpacer>(27);
            item.CloseComponent();
            item.AddMarkupContent(28, "\n\n            ");
            item.AddContent(29, ChildContent);
            item.CloseElement();
        }));
        builder.CloseComponent();
    }
}
