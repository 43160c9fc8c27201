/*
 * Holds the chosen answer number for one numbered KYC quiz question.
 */
namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class KYCQuizAnswer
    {
        public int? QuestionNumber { get; set; }
        public int? AnswerNumber { get; set; }

        public KYCQuizAnswer()
        {
        }
    }
}
