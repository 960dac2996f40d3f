/*
 * Opens the static-analysis dialogs: a popup for one recommendation or a carousel for several, a
 * yes/no question with an optional help page, and a warning.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    using System.Collections.Generic;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    internal interface IStaticCodeAnalysisDialogs
    {
        /// <summary>
        /// The result is a `bool`. The help page and fix-button caption are optional and passed as
        /// `Option` values.
        /// </summary>
        bool ShowRecommendationL2L3PopupSingle(string l2Identified, string l2PotentialImpact, string l2HowToFix, Option<string> helpPage, Option<string> fixButtonCaption, string note);
        CarouselResult ShowRecommendationL2L3PopupMultiple(CarouselViewModel viewModel);

        bool Ask(IEnumerable<string> paragraphs, Option<string> helpPage, string defaultButtonCaption);

        void ShowWarning(string title, string message);
    }
}
