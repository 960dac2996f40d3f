/*
 * Feeds every collected text occurrence in the project to the match callback, paired with the
 * element that can be selected to show it and with its current text.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common
{
    [Service]
    public class FindUserInterfaceTexts : IFindTextQuery
    {
        public string Name => "User interface texts (labels, button captions, menu items etcetera)";

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {      
            // The true flag is passed straight to ProjectUtil.CollectTexts; every occurrence it
            // returns is reported, with no filtering here.
            TextOccurrences collected = ProjectUtil.CollectTexts(project, true);
            foreach (TextOccurrence occurrence in collected.Occurrences)
            {
                match(occurrence.SelectableElement, occurrence.Text.CurrentText);
            }
        }

        public float Weight => 1;
    }
}
