/*
 * Asks a whole-number question through Question, using a narrow numeric field and exposing its
 * value as a nullable, bindable Answer with AnswerChanged. Each edit passes back through the
 * Answer setter, which stores the value and notifies the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class QuestionInt : ComponentBase
{
    private int? _answer;

	[Parameter, EditorRequired] public string QuestionNumber { get; set; }
	[Parameter, EditorRequired] public string QuestionText { get; set; }
	[Parameter, EditorRequired] public int Minimum { get; set; }
    [Parameter] public bool HideQuestion { get; set; }
    [Parameter] public EventCallback<int?> AnswerChanged { get; set; }

    [Parameter]
    public int? Answer
    {
        get => _answer;
        set
        {
            // Only a value that differs is stored and announced, so assigning the same value again
            // raises no AnswerChanged.
            if (_answer == value) return;
            _answer = value;
            AnswerChanged.InvokeAsync(value);
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Question>(0);
        builder.AddComponentParameter(1, "QuestionNumber", QuestionNumber);
        builder.AddComponentParameter(2, "QuestionText", QuestionText);
        builder.AddComponentParameter(3, "HideQuestion", HideQuestion);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<MudNumericField<int?>>(5);
            content.AddComponentParameter(6, "Class", "ml-auto mud-rtl");
            // Immediate pushes the value on each keystroke instead of when the field loses focus,
            // so Answer keeps up with typing.
            content.AddComponentParameter(7, "Immediate", true);
            content.AddComponentParameter(8, "Min", (int?)Minimum);
            content.AddComponentParameter(9, "HideSpinButtons", true);
            // A width of 10ch caps the field at about ten character widths, which keeps it compact
            // beside the question text.
            content.AddComponentParameter(10, "Style", "max-width: 10ch");
            content.AddComponentParameter(11, "Value", Answer);
            content.AddComponentParameter(12, "ValueChanged",
                EventCallback.Factory.Create<int?>(this, value => { Answer = value; }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(13, "\n\n");
        builder.AddMarkupContent(14, "<style scoped>\n\t.mud-input {\n\t\tmargin-top: 0 !important;\n\t}\n</style>");
    }
}
