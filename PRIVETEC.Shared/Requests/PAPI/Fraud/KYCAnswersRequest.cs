/*
 * Carries a user's answers to a KYC quiz, tied to that quiz by its id and a transaction key.
 */
using System.ComponentModel.DataAnnotations; 
using PRIVETEC.Shared.Enums.PAPI; 
using PRIVETEC.Shared.DTOs.PAPI;

namespace PRIVETEC.Shared.Requests.PAPI.Fraud;

public class KYCAnswersRequest
{
    public KYCAnswersRequest()
    {
        Country = ElavonCountry.UnitedStates;
        QuizAnswers = [];
    }

    public KYCAnswersRequest(int quizId, string transactionKey)
    {
        Country = ElavonCountry.UnitedStates;
        QuizId = quizId;
        TransactionKey = transactionKey;
        QuizAnswers = [];
    }

    [Required] public int QuizId { get; set; }
    [Required] public string TransactionKey { get; set; }
    /// <summary>
    /// Both constructors default this to the United States; being nullable, [Required] can still
    /// flag it if it is later set to null.
    /// </summary>
    [Required] public ElavonCountry? Country { get; set; }
    [Required] public List<KYCQuizAnswer> QuizAnswers { get; set; }
}
