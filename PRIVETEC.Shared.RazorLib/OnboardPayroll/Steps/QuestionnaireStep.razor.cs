/*
 * Renders the payroll questionnaire step of onboarding as a tab-step panel, building its markup in
 * code with RenderTreeBuilder. Each question reads its current answer from the questionnaire model
 * held in the Fluxor PayrollQuestionnaireState and gets a callback that assigns the new answer
 * back into that same model. Two follow-up questions (1a and 4a) are shown or hidden from earlier
 * answers on each render. The footer button stays disabled until the model's validation result is
 * valid. Saving creates or updates the questionnaire through the commands service and, on success,
 * asks the parent to move on to the CompanyInfo step.
 */
using PRIVETEC.Shared.Client.Store.Commands.Payroll.Questionnaire;
using PRIVETEC.Shared.Client.Store.Store.General.BusinessCase;
using PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase;
using PRIVETEC.Shared.DTOs;
using PRIVETEC.Shared.Enums;
using PRIVETEC.Shared.Models.General;
using PRIVETEC.Shared.RazorLib.OnboardPayroll.Components;
using PRIVETEC.Shared.RazorLib.Shared.Components;
using PRIVETEC.Shared.RazorLib.Shared.TabSteps;
using PRIVETEC.Shared.RazorLib.Utilities.Onboard;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace PRIVETEC.Shared.RazorLib.OnboardPayroll.Steps;

/// <summary>
/// As a FluxorComponent it re-renders when the injected states change, so Business and
/// Questionnaire are always read fresh from state rather than cached.
/// </summary>
public class QuestionnaireStep : FluxorComponent
{
    [Inject]
    public PayrollQuestionnaireCommands QuestionnaireCommands { get; set; } = null!;
    [Inject]
    public IState<BusinessState> BusinessState { get; set; } = null!;
    [Inject]
    public IState<PayrollQuestionnaireState> PayrollQuestionnaireState { get; set; } = null!;
    /// <summary>
    /// Supplied by the parent and called only after a successful save, with the step to move to
    /// next.
    /// </summary>
    [Parameter, EditorRequired]
    public Func<CheckOnboardingStep, Task> UpdateCheckOnboardingStep { get; set; } = null!;
    /// <summary>
    /// Set true for the length of the save call and passed to the LoadingOverlay rendered after the
    /// panel.
    /// </summary>
    private bool LoadOverlay { get; set; } = false;
    private BusinessModel Business => BusinessState.Value.SelectedBusiness;
    private CheckQuestionnaireModel Questionnaire => PayrollQuestionnaireState.Value.Questionnaire;
    /// <summary>
    /// A null answer counts as false, so question 1a stays hidden until "yes" is chosen.
    /// </summary>
    private bool ShowQ1A => Questionnaire.HasPayrollBeenRunThisYear.GetValueOrDefault();
    /// <summary>
    /// A lifted comparison with null yields false, so 4a is hidden for null or 1 workplace and
    /// shown for 2 or more.
    /// </summary>
    private bool ShowQ4A => Questionnaire.NumberOfCurrentWorkplaces > 1;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TabStepsPanel>(0);
        builder.AddComponentParameter(1, "Title", "Questionnaire");
        builder.AddComponentParameter(2, "Header", "Payroll Questionnaire");
        // The panel status is derived from the selected business for the Questionnaire step, not
        // from the local answers.
        builder.AddComponentParameter(3, "Status", PayrollQuestionnaireUtilities.GetStepStatus(Business, CheckOnboardingStep.Questionnaire));
        builder.AddComponentParameter(4, "IsDisabled", false);
        // Each RenderFragment lambda gets its own builder, so its sequence numbers start again at
        // 0.
        builder.AddAttribute(5, "SubheaderContent", (RenderFragment)(subheader => subheader.AddContent(0,
            "Help us understand your business. Answer the following questions for a better onboarding experience.")));
        builder.AddAttribute(6, "PanelContent", (RenderFragment)BuildPanelContent);
        builder.AddAttribute(7, "FooterContent", (RenderFragment)BuildFooterContent);
        builder.CloseComponent();

        builder.OpenComponent<LoadingOverlay>(8);
        builder.AddComponentParameter(9, "Loading", LoadOverlay);
        builder.CloseComponent();
    }

    private void BuildPanelContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddComponentParameter(1, "Class", "fw-bold");
        builder.AddComponentParameter(2, "Typo", Typo.subtitle1);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "General Information")));
        builder.CloseComponent();

        builder.OpenComponent<MudDivider>(4);
        builder.AddComponentParameter(5, "Class", "mt-1 mb-4");
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(6);
        builder.AddComponentParameter(7, "Class", "mb-12");
        builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildQuestions);
        builder.CloseComponent();
    }

    private void BuildQuestions(RenderTreeBuilder builder)
    {
        // The year is read from the clock on every render, so the question text follows the
        // current year.
        AddBooleanQuestion(builder, 0, $"Has your business run payroll in {DateTime.Now.Year}?", "1",
            Questionnaire.HasPayrollBeenRunThisYear, value => Questionnaire.HasPayrollBeenRunThisYear = value);

        // Question 1a is built inline instead of through a helper, since it is the only date
        // question.
        builder.OpenComponent<QuestionDate>(1);
        builder.AddComponentParameter(2, "QuestionText", "What day is your next payday?");
        builder.AddComponentParameter(3, "QuestionNumber", "1a");
        builder.AddComponentParameter(4, "HideQuestion", !ShowQ1A);
        // Today is passed as the minimum, so earlier paydays are out of range for the date input.
        builder.AddComponentParameter(5, "Minimum", DateTime.Today);
        builder.AddComponentParameter(6, "Answer", Questionnaire.NextPayday);
        // The callback writes straight into the model inside the state; the owning component
        // re-renders after an EventCallback with this receiver runs.
        builder.AddComponentParameter(7, "AnswerChanged",
            EventCallback.Factory.Create<DateTime?>(this, value => Questionnaire.NextPayday = value));
        builder.CloseComponent();

        // Employees and contractors allow 0 as minimum, while workplaces below start at 1.
        AddIntQuestion(builder, 8, "How many employees does your business currently have on payroll?", "2", 0,
            Questionnaire.NumberOfCurrentEmployees, value => Questionnaire.NumberOfCurrentEmployees = value);
        AddIntQuestion(builder, 9, "How many contractors does your business currently have on payroll?", "3", 0,
            Questionnaire.NumberOfCurrentContractors, value => Questionnaire.NumberOfCurrentContractors = value);
        AddIntQuestion(builder, 10, "How many different offices or workplaces does your business operate?", "4", 1,
            Questionnaire.NumberOfCurrentWorkplaces, value => Questionnaire.NumberOfCurrentWorkplaces = value);

        // 4a depends on answer 4 above, so changing the workplace count re-evaluates its
        // visibility on the next render.
        AddBooleanQuestion(builder, 11, "Does your business have offices or other workplaces in multiple states?", "4a",
            Questionnaire.HasWorkplacesInMultipleStates, value => Questionnaire.HasWorkplacesInMultipleStates = value,
            hideQuestion: !ShowQ4A);
        AddBooleanQuestion(builder, 12, "Does your business pay all workers on the same payroll schedule?", "5",
            Questionnaire.AreWorkersOnSamePaySchedule, value => Questionnaire.AreWorkersOnSamePaySchedule = value);
        AddBooleanQuestion(builder, 13, "Does your business provide bonuses to employees?", "6",
            Questionnaire.AreBonusesProvided, value => Questionnaire.AreBonusesProvided = value);
        AddBooleanQuestion(builder, 14, "Does your business provide commissions to employees?", "7",
            Questionnaire.AreCommissionsProvided, value => Questionnaire.AreCommissionsProvided = value);
        AddBooleanQuestion(builder, 15, "Does your business provide benefits such as: 401K, IRA, or Health Insurance?", "8",
            Questionnaire.CompanyHasBenefits, value => Questionnaire.CompanyHasBenefits = value);
        AddBooleanQuestion(builder, 16, "Does your business have standard deductions such as: uniform deductions?", "9",
            Questionnaire.CompanyHasStandardDeductions, value => Questionnaire.CompanyHasStandardDeductions = value);
        AddBooleanQuestion(builder, 17, "Does your business have any employees with child support payments?", "10",
            Questionnaire.CompanyHasEmployeesWithChildSupport, value => Questionnaire.CompanyHasEmployeesWithChildSupport = value);
    }

    /// <summary>
    /// Wraps one QuestionBoolean in a region so its inner sequence numbers can restart at 0 while
    /// the caller only supplies one outer sequence per question.
    /// </summary>
    private void AddBooleanQuestion(RenderTreeBuilder builder, int sequence, string text, string number,
        bool? answer, Action<bool?> setAnswer, bool? hideQuestion = null)
    {
        // Regions give each question its own sequence space, so the repeated 0 to 5 numbers inside
        // never collide across calls.
        builder.OpenRegion(sequence);
        builder.OpenComponent<QuestionBoolean>(0);
        builder.AddComponentParameter(1, "QuestionText", text);
        builder.AddComponentParameter(2, "QuestionNumber", number);
        // HideQuestion is added only when given, leaving the component's own default for questions
        // that are always visible.
        if (hideQuestion.HasValue) builder.AddComponentParameter(3, "HideQuestion", hideQuestion.Value);
        builder.AddComponentParameter(4, "Answer", answer);
        builder.AddComponentParameter(5, "AnswerChanged", EventCallback.Factory.Create<bool?>(this, setAnswer));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Same region pattern as AddBooleanQuestion, for numeric answers with a lower bound.
    /// </summary>
    private void AddIntQuestion(RenderTreeBuilder builder, int sequence, string text, string number,
        int minimum, int? answer, Action<int?> setAnswer)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<QuestionInt>(0);
        builder.AddComponentParameter(1, "QuestionText", text);
        builder.AddComponentParameter(2, "QuestionNumber", number);
        builder.AddComponentParameter(3, "Minimum", minimum);
        builder.AddComponentParameter(4, "Answer", answer);
        builder.AddComponentParameter(5, "AnswerChanged", EventCallback.Factory.Create<int?>(this, setAnswer));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    private void BuildFooterContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddComponentParameter(1, "Class", "ml-auto");
        builder.AddComponentParameter(2, "Variant", Variant.Filled);
        builder.AddComponentParameter(3, "Color", Color.Primary);
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveQuestionnaire));
        // The button follows the model's ValidationResult, so it enables as soon as the answers
        // pass validation.
        builder.AddComponentParameter(5, "Disabled", !Questionnaire.ValidationResult.IsValid);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(button => button.AddContent(0, "Save And Continue")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Runs as the button's click handler; Blazor renders after the first await, which is when the
    /// overlay becomes visible.
    /// </summary>
    private async Task SaveQuestionnaire()
    {
        LoadOverlay = true;

        // A questionnaire without a PublicId has not been stored yet and is created; otherwise the
        // existing one is updated.
        var result = !Questionnaire.PublicId.HasValue
            ? await QuestionnaireCommands.Create(Questionnaire, true, true)
            : await QuestionnaireCommands.Update(Questionnaire, true, true);

        // The overlay is cleared whether the command succeeded or not.
        LoadOverlay = false;

        // Only a successful save moves onboarding to CompanyInfo; a failed one leaves the user on
        // this step.
        if (result.Succeeded) await UpdateCheckOnboardingStep(CheckOnboardingStep.CompanyInfo);
    }
}
