/*
 * For each snippet with exactly one parameter, this rebinds the source variable of its condition
 * settings and client template parameters to a PageVariable built from that parameter. It only
 * does this where they reference a page variable and their expression scope resolves to a Snippet.
 * After both passes, FixIDs runs on the snippet.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions;

public class AttributeBasedExpressionSourceVariableConversion : OneTimeConversionBase
{
    public override string Name => "AttributeBasedExpressionSourceVariableConversion";

    public override void Convert(IProject project)
    {
        project.GetAllStorageObjects<Snippet>().ForEach(snippet =>  {
            // FixSnippetVariables calls Single() on the parameters, which would throw for zero or
            // several parameters.
            if (snippet.Parameters.Count != 1) {
                return;
            }

            FixSnippetVariables<IConditionalSettingsImpl>(snippet);
            FixSnippetVariables<ClientTemplateParameter>(snippet);

            FixIDs(snippet);
        });
    }

    /// <summary>
    /// T must be a storage object that carries a source variable. Elements that don't reference a
    /// page variable, or whose entity context is not a Snippet, stay unchanged.
    /// </summary>
    internal static void FixSnippetVariables<T>(Snippet snippet) 
        where T : class, IStorageObject, ISourceVariableContainer 
    {
        // PageVariable is created from SnippetParameter
        LocalIdentifier<SnippetParameter> snippetParameterId = new(snippet, snippet.Parameters.Single().Name);
        // find all If conditions and expression variable embedded in snippet
        snippet.GetAllStorageObjects<T>().
            Where(e => e.ContainsPageVariable && e.GetExpressionScope().FindEntityContext() is Snippet).
            ForEach(e => e.SourceVariableStorage = PageVariable.FromSnippetParameter(e, snippetParameterId, null)
        );
    }
}
