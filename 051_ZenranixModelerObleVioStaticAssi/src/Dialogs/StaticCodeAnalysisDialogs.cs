/*
 * Opens the recommendation, question and warning dialogs through the injected IDialogManager.
 * Every dialog uses the shared recommendation title except ShowWarning, which takes its own.
 * Optional help pages are turned into URIs by the private Uri helper, which gives null when none
 * is set. The multiple-recommendation method reads the view model after the dialog closes, so the
 * returned position reflects any paging done in the dialog.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    [Service]
    internal class StaticCodeAnalysisDialogs : IStaticCodeAnalysisDialogs
    {
        private readonly IDialogManager dialogManager;

        public StaticCodeAnalysisDialogs(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }

        public bool ShowRecommendationL2L3PopupSingle(string l2Identified, string l2PotentialImpact, string l2HowToFix, Option<string> helpPage, Option<string> fixButtonCaption, string note)
        {
            var spec = new SingleRecommendationL2L3DialogFormSpec(Title, l2Identified, l2PotentialImpact, l2HowToFix,
                "View documentation", Uri(helpPage), fixButtonCaption, note);

            return this.dialogManager.ShowEtoDialog(spec);
        }

        public CarouselResult ShowRecommendationL2L3PopupMultiple(CarouselViewModel viewModel)
        {
            var spec = new MultiRecommendationL2L3DialogFormSpec(viewModel, Title);
            var dialogResult = this.dialogManager.ShowEtoDialog(spec);
            // A fix counts as applied only when the dialog returned true and the message showing
            // at close has a fix label; closing on item 2 of 3 gives CurrentPosition 1.
            return new CarouselResult() { DidApplyFix = dialogResult && viewModel.CurrentMessage.FixButtonLabel.HasValue, CurrentPosition = viewModel.CurrentPosition };
        }

        public bool Ask(IEnumerable<string> paragraphs, Option<string> helpPage, string defaultButtonCaption)
        {
            // Paragraphs are separated by a blank line, that is, two newlines between each pair.
            var message = string.Join(Environment.NewLine + Environment.NewLine, paragraphs);
            var dialog = new LinkDialogFormSpec(Icon, Title, message, "", "View documentation", Uri(helpPage), null);
            dialog.AddDefaultButton(defaultButtonCaption);

            return this.dialogManager.ShowEtoDialog(dialog);
        }

        public void ShowWarning(string title, string message)
        {
            var dialog = new DialogFormSpec(WarningIcon, title, message);
            dialog.AddDefaultButton("OK");
            this.dialogManager.ShowEtoDialog(dialog);
        }

        private static Icon WarningIcon => EtoIconResizer.DoubleSize(EtoIcons.PerformanceBotPrepareFix);

        private static Icon Icon => EtoIconResizer.DoubleSize(EtoIcons.ZenranixAssistBadge);

        private static string Title => "ObleVio Performance Recommendation";

        private Uri Uri(Option<string> helpPage)
        {
            // Without a help page the link is null, and ApplyControlSchema then adds no link.
            if (!helpPage.HasValue)
            {
                return null;
            }

            return PerformanceBotDocumentationHelper.ConvertUrlOrHelpPageToUrl(helpPage.Value);
        }
    }
}
