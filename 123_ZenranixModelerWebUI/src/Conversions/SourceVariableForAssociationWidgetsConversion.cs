/*
 * Points reference-selector widgets inside single-parameter snippets at that parameter. Convert
 * keeps only snippets with exactly one parameter. FixAssociationWidgets reads the parameter name
 * once, then sets SourceVariable on each SelectorBase without an entity context to a page variable
 * for that snippet parameter. After that it runs FixIDs on the whole snippet.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class SourceVariableForAssociationWidgetsConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "SourceVariableForAssociationWidgetsConversion"; }
        }

        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<Snippet>()
                   .Where(snippet => snippet.Parameters.Count == 1)
                   .ForEach(FixAssociationWidgets);
        }

        private void FixAssociationWidgets(Snippet snippet)
        {
            string parameterName = snippet.Parameters.Single().Name;
            snippet.GetAllStorageObjects<SelectorBase>()
                .Where(widget => widget.FindEntityContext() == null)
                .ForEach(widget => widget.SourceVariable = PageVariable.FromSnippetParameter(widget, new LocalIdentifier<SnippetParameter>(snippet, parameterName)));
            // FixIDs runs on the snippet even when no widget matched.
            FixIDs(snippet);
        }
    }
}
