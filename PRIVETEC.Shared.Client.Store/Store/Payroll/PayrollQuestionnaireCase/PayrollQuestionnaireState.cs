/*
 * Feature state holding one optional questionnaire model, which starts out null; its reducers
 * replace the whole state instead of editing it.
 */
using PRIVETEC.Shared.DTOs;
using Fluxor;

namespace PRIVETEC.Shared.Client.Store.Store.Payroll.PayrollQuestionnaireCase;

public class PayrollQuestionnaireState(CheckQuestionnaireModel? questionnaire = null) : Feature<PayrollQuestionnaireState>
{
    public CheckQuestionnaireModel? Questionnaire { get; set; } = questionnaire;

    public override string GetName() => "Payroll Questionnaire State";

    protected override PayrollQuestionnaireState GetInitialState() => new();
}
