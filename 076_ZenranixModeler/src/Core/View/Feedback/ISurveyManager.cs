using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.Core.View.Feedback
{
    /// <summary>
    /// Callers may invoke it freely; the settings decide whether anything shows.
    /// </summary>
    public interface ISurveyManager
    {
        /// <summary>
        /// Shows the survey, if all relevant settings are met
        /// </summary>
        void ShowFeedbackSurvey();
    }
}
