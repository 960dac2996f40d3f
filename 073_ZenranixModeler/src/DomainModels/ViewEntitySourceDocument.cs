/*
 * Named document holding an optional OQL query for a view entity. The matching entity is found by
 * searching modules for an OqlViewEntitySource that points back at this document's identifier.
 * That entity feeds the OQL context used in Postprocess, and Check reports CE6786 when none is
 * found.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "ViewEntitySourceDocument", SdkName="DomainModels$ViewEntitySourceDocument")]
	public sealed class ViewEntitySourceDocument : NamedDocument, IPostprocess, IElement, IHasUsages
	{
		private readonly UndoAware<OqlQuery> _oql;
		
		public ViewEntitySourceDocumentIdentifier Identifier
		{
			get
			{
				// Rebuilt from the module and the current Name on every read, so a rename changes
				// the identifier that entities must reference.
				return (ViewEntitySourceDocumentIdentifier) DocumentType.CreateIdentifier(GetModule(), this.Name);
			}
		}
		
		public IEntity Entity
		{
			get
			{
				// Searches Source and Protected modules in the order returned and takes the first
				// entity whose OQL view source names this document; the result is null when none
				// does.
				return GetProject()
					.GetOrderedModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected)
					.SelectMany(m => m.DomainModel.Entities)
					.FirstOrDefault(e => e.Source is OqlViewEntitySource s &&
					                     s.SourceDocumentId == Identifier);
			}
		}
		
		private OqlQueryContext GetOqlQueryContext()
		{
			// ViewEntityId stays null when no entity references this document.
			return new OqlQueryContext(this) { ViewEntityId = this.Entity?.Identifier };
		}
		
		public void Postprocess()
		{
			Oql?.PostProcess(GetOqlQueryContext());
		}
		
		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			Oql?.CollectUsages(addUsage, this, "OQL Query");
		}
		
		public override void Check(IProblems problems)
		{
			if (Entity == null)
				problems.AddError(ProblemDescriptions.CE6786__VIEW_ENTITY_DOCUMENT_REQUIRES_A_VIEW_ENTITY).At(this);
			base.Check(problems);
		}
		
		public ViewEntitySourceDocument(IFolder container, string name) : base(container, name)
		{
			_oql = new UndoAware<OqlQuery>(this, default(OqlQuery), false);
		}
		
		[UsedImplicitly]
		private ViewEntitySourceDocument(IFolder container) : this(container, "")
		{
		}
		
		[ModelProperty("Oql", RetentionType.Base, SdkName="oql", Optional=true)]
		public OqlQuery Oql
		{
			get
			{
				return _oql.Value;
			}
			set
			{
				_oql.Value = value;
			}
		}
	}
}
