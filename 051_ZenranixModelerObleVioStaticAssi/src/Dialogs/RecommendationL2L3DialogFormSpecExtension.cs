/*
 * Lays out a recommendation's text as three group boxes, for the identified issue, the potential
 * impact and how to fix, each holding one label. The how-to-fix box also takes the note when it
 * has non-whitespace text, and a documentation link only when both the link text and the URL are
 * present. The fix question is added below the boxes only when hasFix is true.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using System;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs
{
    internal static class RecommendationL2L3DialogFormSpecExtension
    {
        public static void ApplyControlSchema(this IGroup grp, string identifiedIssue, string l2Identified, string potentialImpact, string l2PotentialImpact, string howToFix, string l2HowToFix, string note, string linkText, Uri linkUrl, bool hasFix, string likeToFix)
        {
            var l2IdentifiedIssue = grp.AddGroupBox(identifiedIssue);
            l2IdentifiedIssue.AddLabel(l2Identified);

            var l2PotentialImpactModel = grp.AddGroupBox(potentialImpact);
            l2PotentialImpactModel.AddLabel(l2PotentialImpact);

            var l2HowToFixIssue = grp.AddGroupBox(howToFix);
            l2HowToFixIssue.AddLabel(l2HowToFix);

            if (!string.IsNullOrWhiteSpace(note))
            {
                l2HowToFixIssue.AddLabel(note);
            }

            if (!string.IsNullOrEmpty(linkText) && linkUrl != null)
            {
                // there is a link to open documentation
                l2HowToFixIssue.AddLink(linkText, linkUrl);
            }

            if (hasFix)
            {
                // this will only be there for one-click fixable issues
                grp.AddLabel(likeToFix);
            }
        }
    }
}
