/*
 * Turns a static analysis problem into a question dialog and returns the fixer the user accepts,
 * and after a fix reports it and asks whether to show it. The problem's description and
 * recommendation form the paragraphs and its docs URL the help link, while the caller supplies the
 * dialogs.
 */
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    [Service]
    internal class StaticCodeAnalysisPrompter : IStaticCodeAnalysisPrompter
    {
        public Option<IStaticCodeAnalysisFixer> AskUserToApplyRecommendedFix(StaticCodeAnalysisProblem problem, IStaticCodeAnalysisDialogs dialogs)
        {
            var paragraphs = new List<string>
            {
                "Assist has identified a potential issue in your project:",
                " - " + problem.DescriptionForL2,
                problem.Recommendation
            };

            var buttonCaption = "Close";
            Option<string> cancelButtonCaption = Option.None;

            // Materialized once so Any and First don't enumerate the fixers twice. With two
            // fixers, only the first is offered: its ShortDescription becomes the default button
            // caption and Close moves to the cancel button.
            var fixers = problem.GetFixersThatCanFix().ToList();
            Option<IStaticCodeAnalysisFixer> suggestedFix = Option.None;

            if (fixers.Any())
            {
                suggestedFix = Option.Some(fixers.First());
                var question = suggestedFix.Value.ShortDescription;
                paragraphs.Add("Would you like Assist to fix the issue?");
                buttonCaption = question;
                cancelButtonCaption = "Close";
            }

            // Without fixers suggestedFix stays None, so pressing Close, then the default button,
            // also yields None; a fixer comes back only when one exists and its button was
            // pressed.
            if (!dialogs.Ask(paragraphs, problem.AssistDocsUrl, buttonCaption, cancelButtonCaption))
                return Option.None;

            return suggestedFix;
        }

        public bool ShowProblemWasFixedAndAskToShow(string fixSummary, IStaticCodeAnalysisDialogs dialogs)
        {
            // True means the user chose Show the fix; OK, the cancel caption, gives false.
            return dialogs.Ask(new[]
            {
                "Assist has made changes to resolve the issue.",
                fixSummary
            }, Option.None, defaultButtonCaption: "Show the fix", cancelButtonCaption: "OK");
        }
    }
}
