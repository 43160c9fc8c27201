/*
 * Holds a started KYC quiz: its identifiers, a transaction key, a response type and its questions.
 */
using PRIVETEC.Shared.Enums.PAPI;

namespace PRIVETEC.Shared.Responses.PAPI.Fraud;

public class KYCQuizResponse : EBoardingResponse
{
    public KYCQuizResponse()
    {
        // Starts the question list as empty, so it is not null unless a caller sets it to null.
        QuizQuestions = new List<DTOs.PAPI.KYCQuizQuestion>();
    }

    public int QuizId { get; set; }
    public int ResponseId { get; set; }
    public string TransactionKey { get; set; }
    public QuizInitResponseType ResponseType { get; set; }
    public List<DTOs.PAPI.KYCQuizQuestion> QuizQuestions { get; set; }
}
