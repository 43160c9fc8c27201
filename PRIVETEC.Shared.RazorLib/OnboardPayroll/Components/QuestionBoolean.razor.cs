/*
 * Shows a numbered question with Yes and No buttons inside the Question component. A click writes
 * through the Answer setter. The setter stores the value and raises AnswerChanged only when the
 * value differs, which lets a parent two-way bind the answer. Button variant and color come from
 * PayrollQuestionnaireUtilities and depend on the current answer.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class QuestionBoolean : ComponentBase
{
    private bool? _answer;

    #region // Parameters

    [Parameter, EditorRequired]
    public string QuestionNumber { get; set; } = null!;
    [Parameter, EditorRequired]
    public string QuestionText { get; set; } = null!;
    [Parameter]
    public bool HideQuestion { get; set; }
    [Parameter]
    public EventCallback<bool?> AnswerChanged { get; set; }

    [Parameter]
    public bool? Answer
    {
        get => _answer;
        // Both values from the parent and button clicks pass through here. An unchanged value
        // returns early, so the parent re-sending its own value does not echo AnswerChanged back.
        // A genuinely new value from the parent still raises it.
        set
        {
            if (_answer == value) 
                return;
            
            _answer = value;
            AnswerChanged.InvokeAsync(value);
        }
    }

    #endregion

    #region // Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Question>(0);
        builder.AddComponentParameter(1, "QuestionNumber", QuestionNumber);
        builder.AddComponentParameter(2, "QuestionText", QuestionText);
        builder.AddComponentParameter(3, "HideQuestion", HideQuestion);
        builder.AddComponentParameter(4, "ChildContent", new RenderFragment(RenderButtons));
        builder.CloseComponent();

        // Raw markup emitted after the question. It zeroes the top margin of MudBlazor inputs.
        builder.AddMarkupContent(5, "<style scoped>\n\t.mud-input {\n\t\tmargin-top: 0 !important;\n\t}\n</style>");
    }

    private void RenderButtons(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Variant", PayrollQuestionnaireUtilities.GetButtonVariant(Answer));
        builder.AddComponentParameter(2, "Color", PayrollQuestionnaireUtilities.GetButtonColor(Answer));
        // The callback targets this component so it re-renders after the click. It assigns through
        // the property so that AnswerChanged fires.
        builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Answer = true));
        builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Yes")));
        builder.CloseComponent();

        builder.OpenComponent<MudSpacer>(5);
        builder.CloseComponent();

        builder.OpenComponent<MudButton>(6);
        // The negation of a nullable bool keeps null as null. While the question is unanswered,
        // both buttons get the null styling. With Answer false, Yes is styled with false and No
        // with true.
        builder.AddComponentParameter(7, "Variant", PayrollQuestionnaireUtilities.GetButtonVariant(!Answer));
        builder.AddComponentParameter(8, "Color", PayrollQuestionnaireUtilities.GetButtonColor(!Answer));
        builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Answer = false));
        builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(content => content.AddContent(0, "No")));
        builder.CloseComponent();
    }

    #endregion
}
