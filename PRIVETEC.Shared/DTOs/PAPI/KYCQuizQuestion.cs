/*
 * Describes one KYC quiz question with its text and numbered answer choices. An answer is given by
 * pairing QuestionNumber with a choice's AnswerNumber in KYCQuizAnswer.
 */
namespace PRIVETEC.Shared.DTOs.PAPI
{
    public class KYCQuizQuestion
    {
        public int QuestionNumber { get; set; }
        public string? QuestionText { get; set; }
        public List<KYCQuizQuestionChoice>? QuestionChoices { get; set; }

        public class KYCQuizQuestionChoice
        {
            public int AnswerNumber { get; set; }
            public string? AnswerText { get; set; }

            public KYCQuizQuestionChoice()
            {
            }
        }

        public KYCQuizQuestion()
        {
        }
    }
}
