/*
 * Provides the survey's question list and rating style. The list is fixed to Score followed by
 * ScoreExplanation, and the emoji flag is read from global settings each time it is accessed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Feedback
{
    [Service]
    internal class SurveySettings : ISurveySettings
    {
        private IModelerSettingsManager modelerSettingsManager;

        public SurveySettings(IModelerSettingsManager modelerSettingsManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
            this.Questions = [
                SurveyQuestion.Score,
                SurveyQuestion.ScoreExplanation
            ];
        }

        public bool UseEmojisForRating => modelerSettingsManager.GlobalSettings.FeedbackSurveyPictograms;

        public IReadOnlyList<SurveyQuestion> Questions { get; }
    }
}
