/*
 * Internal survey settings: an emoji-rating flag and a read-only list of questions.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Feedback
{
    internal interface ISurveySettings
    {
        bool UseEmojisForRating { get; }
        IReadOnlyList<SurveyQuestion> Questions { get; }
    }
}
