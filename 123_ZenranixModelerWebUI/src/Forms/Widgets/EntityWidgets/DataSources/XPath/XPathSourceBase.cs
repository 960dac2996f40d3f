using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath
{
	/// <summary>
	/// A data source that retrieves the objects of an entity (or over a path from the context
	/// object) from the database, limited by an XPath constraint and sorted by its sort bar; the
	/// base of the custom widgets' XPath source.
	/// </summary>
	[ModelClass("Forms", "XPathSourceBase", SdkName = "Pages$XPathSourceBase")]
	public abstract class XPathSourceBase : SortableEntityPathSource, IXPathConstraintContextProvider, IHasUsages
	{
		private readonly UndoAware<XPathConstraint> _xPathConstraint;

		protected XPathSourceBase(IDataSourceContainer container, EntityRef entityRef)
			: base(container, entityRef)
		{
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null);
		}

		[ModelProperty("XPathConstraint", RetentionType.Hash, SdkName = "xPathConstraint", Optional = true)]
		public XPathConstraint XPathConstraint
		{
			get { return _xPathConstraint.Value; }
			set { _xPathConstraint.Value = value; }
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
			CollectUsages(new UsagesInfo(addUsage));
		}

		public override void CollectUsages(UsagesInfo usages)
		{
			base.CollectUsages(usages);
			if (XPathConstraint != null)
				XPathConstraint.CollectUsages(usages.Add, this, "XPath constraint");
		}

		public override void CollectControls(IGroup grp)
		{
			base.CollectControls(grp);
			CommonFormHelper.CollectXPathConstraintControlsHelper(grp, this, () => XPathConstraint, v => XPathConstraint = v);
		}

		public override bool Check(IProblems problems)
		{
			if (!base.Check(problems))
				return false;
			XPathConstraint?.Check(problems, this);
			return true;
		}

		public XPathConstraintContext GetXPathConstraintContext()
		{
			var entity = EntityPath.Apply(path => path.EndPointId.Resolve(this));
			return new XPathConstraintContext(this, entity, true, null, XPathHandlingType.ServerOnly);
		}

		IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new Config();
		}

		public override string GetHelpPageName()
		{
			return "data-sources";
		}

		/// <summary>
		/// The path must end at a persistable entity, as the objects come from the database; any
		/// association may be followed.
		/// </summary>
		private class Config : IEntityPathConfig
		{
			public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
			}

			public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				return Result.Success();
			}
		}
	}
}
