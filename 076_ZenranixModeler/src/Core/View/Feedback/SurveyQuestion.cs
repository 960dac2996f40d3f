/*
 * Fixed set of survey questions, created only through the private constructor. Each question has a
 * stable string ID that analytics events use as the key for questions and answers.
 */
namespace Zenranix.Modeler.Core.View.Feedback
{
    internal class SurveyQuestion
    {
        private SurveyQuestion(string id, string question, bool isRequired)
        {
            ID = id;
            Question = question;
            IsRequired = isRequired;
        }

        public string ID { get; }

        public string Question { get; }

        public bool IsRequired { get; }

        public static SurveyQuestion Score { get; } = new("064bd3c3-f566-4eb4-b3e2-799f57a27d14",
            "How satisfied are you with Studio Pro?", true);

        public static SurveyQuestion ScoreExplanation { get; } = new("f8505f3e-45e2-4134-a420-02e4bef0f27e",
            "Why did you choose this score?", false);
    }
}
