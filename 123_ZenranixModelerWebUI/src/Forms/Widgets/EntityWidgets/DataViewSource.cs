/*
 * Configures a data view's source as an entity path. The source hands out a DataViewPathConfig to
 * validate candidate paths, and Check adds a page-only rule after the base checks. Its description
 * names either the association or the page caller. DataViewPathConfig rejects a bare root path
 * when an enclosing entity exists and passes association checks to
 * EntityPathConfigUtil.CheckSingleObject.
 */
using System;

using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

using Zenranix.Modeler.Common;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets {
	[UINameAttribute("Entity (path)")]
	[ModelClassAttribute("Forms", "DataViewSource")]
	public class DataViewSource : AssociationSource {
		public DataViewSource(EntityWidget container, EntityPath entityPath = null) : base(container, entityPath) {
		}

		[UsedImplicitlyAttribute]
		protected DataViewSource(EntityWidget container) : base(container) {
		}

		public override IEntityPathConfig GetEntityPathConfig() {
			return new DataViewPathConfig();
		}

		public override bool Check(IProblems problems) {
			// Base problems end the check early, so the page rule is only reported on a source
			// that is otherwise valid.
			if (!base.Check(problems)) 
				return false;
			
			// A root path means the page's caller supplies the object, and that is only allowed
			// when the containing document is a Page.
			if (EntityPath is RootEntityPath && !(GetDocument() is Page)) {
				problems.AddError("A data view with 'caller of the page' as data source can only appear on a page.").At(this);
				return false;
			}

			return true;
		}

		protected override string GetDescriptionDetails() {
			string extra = "";
			if (EntityPath != null) {
				string path = EntityPath.GetDescription();
				// For a steps path, the text from the last '/' onward is dropped, so a description
				// "X/Y" gives ", over association 'X'". Any other non-null path is described as
				// the page caller.
				extra = (EntityPath is StepsEntityPath)
					? $", over association '{path.Substring(0, path.LastIndexOf('/'))}'"
					: ", caller of the page";
			}
			return base.GetDescriptionDetails() + extra;
		}
	}

	public class DataViewPathConfig : IEntityPathConfig {
		public virtual Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath) {
			// Outside an enclosing entity every path passes. When the view is nested inside one, a
			// root path fails with this message.
			return Result.Conditional(
				enclosingEntity == null || !(entityPath is RootEntityPath),
				"A nested data view with data source 'Entity (path)' should specify a path over an association, not simply an entity.");
		}

		public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)  
			=> EntityPathConfigUtil.CheckSingleObject(context, path, association);
	}
}
