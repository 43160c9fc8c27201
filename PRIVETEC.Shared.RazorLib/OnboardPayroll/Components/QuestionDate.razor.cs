/*
 * Asks a date question through Question, using a dialog date picker as the answer input and
 * exposing the chosen date as a bindable Answer and AnswerChanged pair. A change in the picker
 * passes back through the Answer setter, which stores the value and notifies the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;

public class QuestionDate : ComponentBase
{
    private DateTime? _answer;

	[Parameter, EditorRequired] public string QuestionNumber { get; set; }
	[Parameter, EditorRequired] public string QuestionText { get; set; }
	[Parameter, EditorRequired] public DateTime Minimum { get; set; }
    [Parameter] public bool HideQuestion { get; set; }
    [Parameter] public EventCallback<DateTime?> AnswerChanged { get; set; }

    [Parameter]
    public DateTime? Answer
    {
        get => _answer;
        set
        {
            // Equal values return early, so assigning the same date again, including null to null,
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
            content.OpenComponent<MudDatePicker>(5);
            content.AddComponentParameter(6, "Class", "ml-auto");
            content.AddComponentParameter(7, "DateFormat", "D");
            content.AddComponentParameter(8, "PickerVariant", PickerVariant.Dialog);
            // The minimum is cast to the nullable type used by the picker's MinDate parameter, and
            // dates before it cannot be picked.
            content.AddComponentParameter(9, "MinDate", (DateTime?)Minimum);
            content.AddComponentParameter(10, "Variant", Variant.Text);
            content.AddComponentParameter(11, "Margin", Margin.Dense);
            content.AddComponentParameter(12, "Date", Answer);
            content.AddComponentParameter(13, "DateChanged",
                EventCallback.Factory.Create<DateTime?>(this, value => { Answer = value; }));
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(14, "\n\n");
        // This style block sits outside Question, so it is still emitted when HideQuestion hides
        // the row.
        builder.AddMarkupContent(15, "<style scoped>\n\t.mud-input {\n\t\tmargin-top: 0 !important;\n\t}\n</style>");
    }
}
