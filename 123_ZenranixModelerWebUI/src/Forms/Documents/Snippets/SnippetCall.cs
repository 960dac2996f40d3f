/*
 * Records where a snippet is placed: which snippet is called, by identifier, and one parameter
 * mapping per snippet parameter. The identifier resolves to the snippet each time it is read.
 * FixParameters, or the post-insert hook through ParameterResolutionUtil, brings the mapping list
 * in line with the snippet's current parameters by name. The explicit IPageDocumentCall members
 * let shared page-call code create, add and remove mappings, while the public list stays typed to
 * SnippetParameterMapping. Check and CollectUsages report the call's reference to the snippet.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Pages;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    /// <summary>
    /// The call of a snippet where it is placed: the snippet and the values of its parameters.
    /// </summary>
    [ModelClass("Forms", "SnippetCall", SdkName = "Pages$SnippetCall")]
    public sealed class SnippetCall : DocumentObject<IDocumentObject>, IHasUsages, IPageDocumentCall<Snippet, SnippetParameter, SnippetParameterMapping>
    {
        private readonly UndoAware<SnippetIdentifier> _snippetId;
        private readonly UndoAwareList<SnippetParameterMapping> parameterMappings;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private SnippetCall(IDocumentObject container) : this(container, null)
        {
        }

        /// <summary>
        /// A new call starts with no mappings even when a snippet is given; the mappings come from
        /// FixParameters or the post-insert step.
        /// </summary>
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
            // With no resolvable snippet the parameter list is empty, so every existing mapping is
            // removed below.
            var parameters = Snippet?.Parameters ?? new List<SnippetParameter>();
            var names = parameters.Select(p => p.Name).ToSet();
            // Stale mappings are removed first, so the additions below compare only against
            // mappings that stay. Example: with parameters A and B and mappings for B and C, C is
            // removed, B is kept and A is added.
            ListUtil.RemoveAll(parameterMappings, mapping => !names.Contains(mapping.ParameterId.Name));
            // The Where is evaluated lazily while mappings are being added, so if two parameters
            // shared a name only the first would get a mapping.
            foreach (var parameter in parameters.Where(p => parameterMappings.All(mapping => mapping.ParameterId.Name != p.Name)))
                parameterMappings.Add(new SnippetParameterMapping(this, new SnippetParameterIdentifier(SnippetId, parameter.Name)));
        }

        public IIdentifier<Snippet> CalleeId => SnippetId;

        public IDocumentType AllowedCalleeType => DIContainer.ServiceLocator.ObsoleteResolve<DocumentTypeRegistry>().Get<Snippet>();

        IPageVariableMapping IPageDocumentCall.CreateMapping(IIdentifier parameterId)
        {
            return new SnippetParameterMapping(this, parameterId);
        }

        void IPageDocumentCall.AddMapping(IPageVariableMapping mapping)
        {
            // The cast throws for any mapping that is not a SnippetParameterMapping.
            parameterMappings.Add((SnippetParameterMapping)mapping);
        }

        void IPageDocumentCall.RemoveMapping(IPageVariableMapping mapping)
        {
            parameterMappings.Remove((SnippetParameterMapping)mapping);
        }

        IEnumerable<IPageVariableMapping> IPageDocumentCall.ParameterMappings => parameterMappings;

        ICallableDocument IPageDocumentCall.Callee => Snippet;

        bool IPageDocumentCall.AllowImplicitNonDefaultMapping => false;

        /// <summary>
        /// After insertion the parameter mappings are brought in line with the snippet's
        /// parameters.
        /// </summary>
        void IPostInsert.OnPostInsert()
        {
            ParameterResolutionUtil.OnPostInsert<SnippetParameter, Snippet, SnippetParameterMapping>(this);
        }

        public void Check(IProblems problems)
        {
            // Only the snippet reference is checked here; whether the mappings match the snippet's
            // parameters is not.
            if (SnippetId == null)
                problems.LegacyAddError("No snippet is selected.").At(this);
            else if (Snippet == null)
                problems.LegacyAddError("The snippet '{0}' does not exist.", SnippetId.ToString()).At(this);
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Reported under the label "Snippet" with the identifier as it is stored.
            addUsage(this, SnippetId, "Snippet");
        }
    }
}
