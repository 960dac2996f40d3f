/*
 * Links entity-path data sources in single-parameter snippets to that parameter. Only snippets
 * with exactly one parameter are searched. Within them, a match is an ISourceVariableContainer
 * that is an EntityPathSource using a page variable, with no stored source variable yet and no
 * enclosing entity context. FixDataSource gives each match a page variable built from the snippet
 * parameter, then runs FixIDs on it.
 */
using System;
using System.Linq;
using MoreLinq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class SetSnippetSourceVariableConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "SetSnippetSourceVariableConversion"; }
        }

        public override void Convert(IProject project)
        {
            project.GetAllStorageObjects<Snippet>()
                .Where(snippet => snippet.Parameters.Count == 1)
                .ForEach(snippet => snippet.GetAllStorageObjects<ISourceVariableContainer>()
                    .Where(svc => svc is EntityPathSource entityPathSource && entityPathSource.ContainsPageVariable
                                  && svc.SourceVariableStorage == null
                                  && entityPathSource.Container.FindEntityContext() == null)
                    .ForEach(source => FixDataSource(source, snippet)));
        }

        private void FixDataSource(ISourceVariableContainer dataSource, Snippet snippet)
        {
            // Single() cannot throw here because Convert only passes snippets whose
            // Parameters.Count is 1.
            var snippetParameterName = snippet.Parameters.Single().Name;
            dataSource.SourceVariableStorage = PageVariable.FromSnippetParameter(dataSource, new LocalIdentifier<SnippetParameter>(snippet, snippetParameterName));
            FixIDs(dataSource);
        }
    }
}
