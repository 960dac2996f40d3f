/*
 * Holds the text of one carousel entry (what was found, its impact, how to fix it, a link label
 * and a note), plus a help page turned into a Uri on every read and an optional fix button label.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils;
using System;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
    public class CarouselMessage
    {
        public string L2Identified { get; set; } = string.Empty;

        public string L2PotentialImpact { get; set; } = string.Empty;

        public string L2HowToFix { get; set; } = string.Empty;

        public string LinkLabel { get; set; } = string.Empty;

        public Uri HelpPageUri => PerformanceBotDocumentationHelper.ConvertUrlOrHelpPageToUrl(HelpPage);

        public string HelpPage { get; set; } = string.Empty;

        public string Note { get; set; } = string.Empty;

        public Option<string> FixButtonLabel { get; set; } = Option.None;
    }
}
