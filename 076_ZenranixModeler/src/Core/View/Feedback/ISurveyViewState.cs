/*
 * Internal survey view state that builds the content control, supplies submit text and command,
 * and returns answers keyed by question.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.Feedback
{
    internal interface ISurveyViewState
    {
        LocalizableString SubmitButtonText { get; }

        Control CreateContent();

        ICommand SubmitCommand { get; }

        IDictionary<SurveyQuestion, string> GetAnswers();
    }
}
