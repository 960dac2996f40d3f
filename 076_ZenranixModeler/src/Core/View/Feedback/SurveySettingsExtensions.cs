/*
 * Maps the emoji rating flag to the variant name recorded in the survey-opened analytics event.
 */
namespace Zenranix.Modeler.Core.View.Feedback
{
    internal static class SurveySettingsExtensions
    {
        public static string GetPopupVariant(this ISurveySettings surveySettings)
        {
            return surveySettings.UseEmojisForRating ? "WithEmojis" : "WithNumbers";

        }
    }
}
