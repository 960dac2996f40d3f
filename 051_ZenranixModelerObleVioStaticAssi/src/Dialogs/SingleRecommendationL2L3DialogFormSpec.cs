/*
 * Describes a dialog for one recommendation whose texts, link and optional fix caption are fixed
 * at construction. CollectControls hands them all to ApplyControlSchema and uses the presence of a
 * fix caption to decide whether the fix question appears. GetButtons uses the same presence check
 * to decide on the fix button.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using System;
using System.Collections.Generic;


namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal class SingleRecommendationL2L3DialogFormSpec : DefaultFormSpec
    {
        private readonly string title;
        private readonly string l2Identified;
        private readonly string l2PotentialImpact;
        private readonly string l2HowToFix;
        private readonly string linkText;
        private readonly Uri linkUrl;
        /// <summary>
        /// An empty Option means no OK button and no fix question.
        /// </summary>
        private readonly Option<string> fixButtonCaption;
        private readonly string note;
        private const string likeToFix = "Would you like ObleVio Performance Bot to fix the issue?";
        private const string identifiedIssue = "Identified issue";
        private const string potentialImpact = "Potential impact";
        private const string howToFix = "How to fix";

        /// <summary>
        /// Leaves note null; ApplyControlSchema skips a null or whitespace note, so the how-to-fix
        /// box then shows only its label and any link.
        /// </summary>
        public SingleRecommendationL2L3DialogFormSpec(
            string title,
            string l2Identified,
            string l2PotentialImpact,
            string l2HowToFix,
            string linkText,
            Uri linkUrl,
            Option<string> fixButtonCaption)
        {
            this.linkText = linkText;
            this.linkUrl = linkUrl;
            this.l2Identified = l2Identified;
            this.l2PotentialImpact = l2PotentialImpact;
            this.l2HowToFix = l2HowToFix;
            this.title = title;
            this.fixButtonCaption = fixButtonCaption;
        }

        /// <summary>
        /// Runs the seven-argument constructor first and then sets note, so every other field is
        /// filled the same way in both overloads.
        /// </summary>
        public SingleRecommendationL2L3DialogFormSpec(
            string title,
            string l2Identified,
            string l2PotentialImpact,
            string l2HowToFix,
            string linkText,
            Uri linkUrl,
            Option<string> fixButtonCaption,
            string note
        ) : this(title, l2Identified, l2PotentialImpact, l2HowToFix, linkText, linkUrl, fixButtonCaption)
        {
            this.note = note;
        }

        /// <summary>
        /// The title is used as given, with no count appended.
        /// </summary>
        public override string Title => title;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The section headings are this class's constants, while the section bodies come from
            // the constructor arguments.
            grp.ApplyControlSchema(identifiedIssue, l2Identified, potentialImpact, l2PotentialImpact, howToFix, l2HowToFix,
                note, linkText, linkUrl, fixButtonCaption.HasValue, likeToFix);
        }

        /// <summary>
        /// The fix button (OK, captioned with the fix) only when the recommendation has a fix, and
        /// always a Close button.
        /// </summary>
        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            var result = new List<ButtonSpec>();
            if (fixButtonCaption.HasValue)
            {
                result.Add(new OkButton(fixButtonCaption.Value));
            }
            result.Add(new CancelButton("Close"));
            return result;
        }
    }
}
