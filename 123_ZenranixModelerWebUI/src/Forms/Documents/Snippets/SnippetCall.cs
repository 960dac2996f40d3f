using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    /// <summary>
    /// The call of a snippet where it is placed: the snippet and the values of its parameters.
    /// </summary>
    [ModelClass("Forms", "SnippetCall", SdkName = "Pages$SnippetCall")]
    public sealed class SnippetCall : DocumentObject<IDocumentObject>, IHasUsages
    {
        private readonly UndoAware<SnippetIdentifier> _snippetId;
        private readonly UndoAwareList<SnippetParameterMapping> parameterMappings;

        public SnippetCall(IDocumentObject container, SnippetIdentifier snippetId = null) : base(container)
        {
            _snippetId = new UndoAware<SnippetIdentifier>(this, snippetId);
            parameterMappings = new UndoAwareList<SnippetParameterMapping>(this);
        }

        [ModelProperty("Form", RetentionType.Model, SdkName = "snippet", Optional = true, IsPublic = true)]
        public SnippetIdentifier SnippetId
        {
            get { return _snippetId.Value; }
            set { _snippetId.Value = value; }
        }

        [CanBeNull]
        public Snippet Snippet => SnippetId.ApplyResolve(this);

        [ModelProperty("ParameterMappings", RetentionType.Owned, SdkName = "parameterMappings")]
        public IList<SnippetParameterMapping> ParameterMappings => parameterMappings;

        /// <summary>
        /// Gives the call a mapping for each parameter of the snippet (keeping those of parameters
        /// that remain).
        /// </summary>
        public void FixParameters()
        {
            var parameters = Snippet?.Parameters ?? new List<SnippetParameter>();
            var names = parameters.Select(p => p.Name).ToSet();
            ListUtil.RemoveAll(parameterMappings, mapping => !names.Contains(mapping.ParameterId.Name));
            foreach (var parameter in parameters.Where(p => parameterMappings.All(mapping => mapping.ParameterId.Name != p.Name)))
                parameterMappings.Add(new SnippetParameterMapping(this, new SnippetParameterIdentifier(SnippetId, parameter.Name)));
        }

        public void Check(IProblems problems)
        {
            if (SnippetId == null)
                problems.LegacyAddError("No snippet is selected.").At(this);
            else if (Snippet == null)
                problems.LegacyAddError("The snippet '{0}' does not exist.", SnippetId.ToString()).At(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, SnippetId, "Snippet");
        }
    }
}
