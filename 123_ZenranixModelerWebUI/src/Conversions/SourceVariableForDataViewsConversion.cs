/*
 * Fills SourceVariable on each DataViewSource from whichever older reference it still carries.
 * DetermineSourceVariable picks a page variable, and Convert assigns it and runs FixIDs. When null
 * comes back, the data view is skipped, so neither the assignment nor FixIDs happens.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public  class SourceVariableForDataViewsConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "SourceVariableForDataViewsConversion"; }
        }

        public override void Convert(IProject project)
        {
            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(project.GetAllStorageObjects<DataViewSource>(),
                d =>
                {
                    PageVariable sourceVariable = DetermineSourceVariable(d);
                    if (sourceVariable == null)
                    {
                        return;
                    }

                    d.SourceVariable = sourceVariable;
                    FixIDs(d);
                });
        }

        /// <summary>
        /// The checks are ordered. An old page parameter id wins over an old snippet parameter id,
        /// and both win over the inferred snippet parameter fallback.
        /// </summary>
        private PageVariable DetermineSourceVariable(DataViewSource d)
        {
            if (d.OldPageParameterId != null)
            {
                return PageVariable.FromPageParameter(d, d.OldPageParameterId);
            }

            if (d.OldSnippetParameterId != null)
            {
                return PageVariable.FromSnippetParameter(d, d.OldSnippetParameterId);
            }

            // The fallback applies only to a StepsEntityPath whose container has no entity context
            // and whose form is a Snippet. The conditions run left to right, so GetForm is called
            // only when the first two hold.
            if (d.EntityPath is StepsEntityPath && d.Container.FindEntityContext() == null && d.GetForm() is Snippet snippet)
            {
                var snippetParameter = snippet.Parameters.SingleOrDefaultSafe();
                if (snippetParameter != null)
                {
                    var localSnippetParameterIdentifier = new LocalIdentifier<SnippetParameter>(snippet, snippetParameter.Name);
                    return new PageVariable(d, null, null, localSnippetParameterIdentifier, null, false);
                }
            }

            return null;
        }
    }
}
