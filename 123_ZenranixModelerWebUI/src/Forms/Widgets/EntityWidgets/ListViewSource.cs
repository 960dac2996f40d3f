/*
 * Provides a database data source for list views: the widget's objects are its entity's persisted
 * objects, optionally narrowed by an XPath constraint. The search attributes, the sort bar and the
 * constraint are model properties. Check validates them against the entity. ListViewPathConfig
 * requires a persistable entity and, for stepped paths, at least one step that yields a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Metadata;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.Inputs;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	[ModelClass("Forms", "ListViewSource")]
	[UIName("Database")]
	public class ListViewSource : AssociationSource, IGridSortBarContainer
	{
		public ListViewSource(EntityWidget container, EntityPath entityPath) : base(container, entityPath)
		{
			// The search paths and the constraint are wrapped in undo-aware holders owned by this
			// source, so changes to them are tracked by the undo system.
			searchPaths = new UndoAwareList<AttributePath>(this);
			sortBar = new GridSortBar(this);
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null);        
		}

		public ListViewSource(EntityWidget container) : this(container, null) { }

		/// <summary>
		/// Check compares the exact runtime type of an attribute's type against this list, so a
		/// type that is not listed is rejected even if it derives from one that is.
		/// </summary>
		public static readonly ReadOnlyList<Type> AllowedSearchTypes = new List<Type>
			{
				typeof(AutoNumberAttributeType),
				typeof(CurrencyAttributeType),
				typeof(FloatAttributeType),
				typeof(IntegerAttributeType),
				typeof(LongAttributeType),
				typeof(DecimalAttributeType),
				typeof(StringAttributeType)           
			}.ToList().ReadOnly();
		
		readonly UndoAwareList<AttributePath> searchPaths;

		[ModelProperty("SearchAttributes", RetentionType.Recursive)]
		public IList<AttributePath> SearchPaths { get { return searchPaths; } }

		GridSortBar sortBar;

		[ModelProperty("SortBar", RetentionType.Recursive)]
		public GridSortBar SortBar
		{
			get { return sortBar; }
			set { sortBar = value; }
		}

		private readonly UndoAware<XPathConstraint> _xPathConstraint;

		[ModelProperty("XPathConstraint", RetentionType.Recursive)]
		public XPathConstraint XPathConstraint
		{
			get { return _xPathConstraint.Value; }
			// The assignment runs inside UndoManager.PropDo under the label "XPath constraint", so
			// a change can be undone as one step.
			set { UndoManager.PropDo(this, "XPath constraint", () => _xPathConstraint.Value = value); }
		}

		/// <summary>
		/// Reports every search path as a usage of this source, then lets the constraint report
		/// what it uses, if there is one.
		/// </summary>
		public override void CollectUsages(UsagesInfo usages)
		{
			base.CollectUsages(usages);

			foreach (var path in SearchPaths)
				usages.AddUsage(this, path);
			if (XPathConstraint != null)
				XPathConstraint.CollectUsages(this, "XPath constraint", usages);
		}

		public void SetSearchAttributes(IEnumerable<AttributeIdentifier> newSearchAttributeIds)
		{
			// Replaces the whole list rather than merging. Distinct drops repeated ids, so the ids
			// a, b, a give two paths, a then b.
			searchPaths.Clear();
			searchPaths.AddRange(newSearchAttributeIds.Distinct().Select(attributeId => new AttributePath(attributeId)));
		}

		public override void CollectControls(IGroup grp)
		{
			base.CollectControls(grp);

			CommonFormHelper.CollectXPathConstraintControlsHelper(grp, this, () => XPathConstraint, v => XPathConstraint = v);
		}

		protected override string GetDescriptionDetails()
		{
			// Names only the first step's association. A stepped path reads as ", by XPath over
			// association 'Order_Customer'", a path without steps reads as ", by XPath", and no
			// path gives an empty string.
			if (EntityPath != null)
				return EntityPath.HasSteps ? String.Format(", by XPath over association '{0}'", EntityPath.Steps[0].AssociationId.Name) : ", by XPath";

			return "";
		}

		public override bool Check(IProblems problems)
		{
			// A base failure ends the check early. After that point, problems are only added and
			// the method still returns true.
			if (!base.Check(problems))
				return false;

			// A non-persistable entity is reported, but checking goes on so that further problems
			// are listed as well.
			if (!GetEntity().Persistable) {
				problems.AddError("A database data source cannot be based on entity {0} because it is not persistable.", GetEntity()).At(this).At(GetEntity());
			}

			foreach (var searchPath in SearchPaths)
			{
				// The allowed-type test comes first, and the calculated-attribute test runs only
				// for allowed types, so each search attribute gets at most one error.
				var attr = searchPath.Resolve(this);
				if (!AllowedSearchTypes.Contains(attr.Type.GetType()))
					problems.AddError("Attribute '{0}' of type '{1}' is not allowed as search attribute.", attr.Name, Zenranix.Modeler.Utility.Description.Type(attr.Type, false)).AtProperty(this, "Search attributes");
				else if (attr.MicroflowId != null)
					problems.AddError("Calculated attribute '{0}' is not allowed as search attribute.", attr.Name).AtProperty(this, "Search attributes");
			}

			SortBar.Check(problems);

			if (XPathConstraint != null)
				XPathConstraint.Check(problems, this);

			return true;
		}

		/// <summary>
		/// Postprocess all content.
		/// </summary>
		public void Postprocess()
		{
			if (XPathConstraint != null)
				XPathConstraint.Postprocess(GetXPathConstraintContext());
		}

		public XPathConstraintContext GetXPathConstraintContext()
		{
			// The constraint is checked against the entity at the end point of the path, resolved
			// in this source's context.
			IEntity ent = EntityPath.Apply(ep => ep.EndPointId.ApplyResolve(this));
			return new XPathConstraintContext(this, ent, true);
		}

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new ListViewPathConfig();
		}

		class ListViewPathConfig : IEntityPathConfig
		{
			public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// Both conditions must hold: the persistability check and CheckHasList.
				return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath).And(CheckHasList(context, enclosingEntity, entityPath));
			}

			static Result CheckHasList(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				// Each association is resolved from the entity reached so far, so the tracked
				// entity advances one step at a time. A single list step anywhere on the path is
				// enough. For example, a reference Order to Customer followed by a list Customer
				// to Orders passes.
				var inbetweenEntity = enclosingEntity;
				if (entityPath.HasSteps)
				{
					var dataTypeIsList = false;
					foreach (var entityPathStep in entityPath.Steps)
					{
						// we can conservatively use typeresolver on user entity here, because association can only be between user entities
						var association = entityPathStep.AssociationId.ResolveSystemAware(context, inbetweenEntity);
						dataTypeIsList |= association.GetDataType(inbetweenEntity).IsList;
						inbetweenEntity = entityPathStep.EntityId.Resolve(context);
					}
					return Result.Conditional(dataTypeIsList, "The entity path of a list view must result in a list.");
				}
				// A path without steps yields the entity's objects directly from the database, so
				// no list step is needed.
				return Result.Success();
			}

			public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				// Every association is accepted at this point. Path-level limits come from
				// IsValidPath.
				return Result.Success();
			}
		}
	}
}
