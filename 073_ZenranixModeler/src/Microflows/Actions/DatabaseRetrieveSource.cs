/*
 * Describes a retrieve that reads objects of one entity from the database, optionally narrowed by
 * an XPath constraint, limited by a Range and ordered by a SortItemList. The result type comes
 * from the resolved entity and Range.IsList. CollectControls builds the editor for these
 * properties. Choosing an entity opens a selection tree of persistable entities grouped by module.
 * Outside nanoflows, the tree also lists scope variables whose associations expand into XPath
 * paths back to that variable. Picking a node yields an EntityAndConstraint that sets both the
 * entity and, when it is non-empty, the constraint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.XPathConstraints;
using Zenranix.Modeler.Core.View.XPathConstraints;
using Eto.Drawing;
using Zenranix.Modeler.Projects.Postprocessing;
using Image = System.Drawing.Image;
using LightIcons = Zenranix.Modeler.Theming.EtoIcons;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "DatabaseRetrieveSource", SdkName = "Microflows$DatabaseRetrieveSource")]
	[UINameAttribute("From database")]
	public sealed class DatabaseRetrieveSource : RetrieveSource, IXPathConstraintContextProvider, IRangeContainer, ISortingsListContainer, IEntityContainer, IPostprocess, IHasUsages {
		/// <summary>
		/// Starts with no entity, no constraint, an empty sort list and a ConstantRange built with
		/// this as its container, so a new source retrieves a list.
		/// </summary>
		public DatabaseRetrieveSource(RetrieveAction container) : base(container) {
			_entityId = new UndoAware<EntityIdentifier>(this, null, false);
			_range = new UndoAware<Range>(this, new ConstantRange(this), false);
			_xPathConstraint = new UndoAware<XPathConstraint>(this, null, false);
			sortItemList = new SortItemList(this);
		}

		public override DataType VariableDataType {
			get {
				IEntity entity = Entity; 
				if (entity == null) {
					return DataType.Unknown;
				}
		
				// For example, a resolved entity with a range whose IsList is true yields
				// DataType.List(entity); an unresolved entity gives Unknown whatever the range.
				return Range.IsList ? DataType.List(entity) : DataType.Object(entity);		
			}
		}

		public override DataType VariableDataTypeForLabel {
			get {
				if (EntityId != null) {
					return VariableDataType;
				}
				// With no entity chosen, the label still shows whether a list or a single object
				// comes back.
				return Range.IsList ? DataType.AnyList : DataType.AnyObject;
			}
		}

		private IEntity Entity {
			get {
				return this.GetEntity();
			}
			set {
				// Assigning null clears EntityId, because Apply falls back to null instead of
				// reading Identifier.
				EntityId = ObjectUtil.Apply(value, v => v.Identifier, null);				
			}
		}

		private bool InsideNanoflow => GetDocument() is Nanoflow;

		public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes) {
			return Container.CreateExpressionContext(expectedTypes);
		}

		public bool UseOffset => true;

		public MemberTreeConfig MemberTreeConfig
		{
			get
			{
				// Outside nanoflows, attributes and reference associations are offered. The nested
				// config allows one further level of reference associations, and nanoflows get no
				// associations at the top level.
				return new MemberTreeConfig()
				{
					IncludeAttributes = true,
					AllowedAssociationTypes = InsideNanoflow ? AllowedAssociationType.None : AllowedAssociationType.Reference,
					AssociatedConfig = new MemberTreeConfig()
					{
						IncludeAttributes = true,
						AllowedAssociationTypes = AllowedAssociationType.Reference
					}
				};
			}
		}

		public bool SortingSupportedForCalculatedAttributes => false;

		public void Postprocess()
		{
			XPathConstraint?.Postprocess(GetXPathConstraintContext());
		}

		public override void Check(IProblems problems) {
			XPathConstraint?.Check(problems, Container, "");			
			SortItemList.Check(problems);
			var entity = VariableDataType.EntityId.Resolve<IEntity>(this);
			// A non-persistable entity gets error CE0056, attached to both this source and the
			// entity.
			if (entity != null && !entity.Persistable) {
				problems.AddError(ProblemDescriptions.CE0056__ENTITY_CANNOT_BE_RETRIEVED_FROM_DATABASE_BECAUSE_IT_NONPERSISTABLE($"{entity}")).At(this).At(entity);
			}
			Range.Check(problems);
		}

		public override void RenameVariable(string oldName, string newName) {
			// RenameVariable returns a constraint that is stored back; a missing constraint stays
			// null.
			XPathConstraint = XPathConstraint?.RenameVariable(oldName, newName);
			Range.RenameVariable(oldName, newName);
		}

		public override IList<string> GetUsedVariables() {
			// Names from the constraint come first, then those of the range; duplicates are not
			// removed.
			var results = new List<string>();
			if (XPathConstraint != null) {
				results.AddRange(XPathConstraint.GetReferredVariables());
			}
			results.AddRange(Range.GetUsedVariables());
			return results;
		}

		public override void CollectControls(UIFramework.IGroup form, GroupBoxSpec retrieveGrp)
		{
			retrieveGrp.AddIdentifierSelector<EntityIdentifier, IEntity>(this, "Entity", SelectEntityPath)
				.Get(() => EntityId)
				.Set(v => EntityId = v)
				.Validate(() =>
					EntityId == null ?
					Validation.BlockingError("Please select an entity.")
				:null)
			;
			var optionsGroup = form.AddGroupBox("Options");
			// The range goes in as a getter and setter pair, so the editor can replace the whole
			// Range object through the property, which re-parents it to this source.
			Range.CollectRangeControls(optionsGroup, PointerUtil.New<Range>(() => Range, v => Range = v), true);

			var XPathConstraintGroupBox = form.AddGroupBox("XPath constraint");
			XPathConstraintGroupBox.AddFormControl("XPath constraint",
					new TextEditorController(new XPathConstraintLanguage(GetXPathConstraintContext()), false)
						.SetHeight(200))
				.Get(GetXPathConstraintAsString)
				.Set(SetXPathConstraint)
				.ShowLabel(false)
				.Resizable();

			SortItemList.CollectControls(form.AddGroupBox("Sorting"));
		}

		private string GetXPathConstraintAsString() {
			return XPathConstraint?.ToString() ?? "";
		}

		private SelectorResult<IEntity> SelectEntityPath(IEntity oldSelection)
		{
			var currentSelection = new EntityAndConstraint(oldSelection, XPathConstraint);
			var nodes = GetNodesForRetrieveFromDatabaseDialog(currentSelection);
			var result = Zenranix.Modeler.Common.CommonSelectors.Select<EntityAndConstraint>("Select Entity", nodes, currentSelection, true);
			// No value means the dialog was cancelled, while a null value means nothing was
			// chosen. Otherwise the entity is applied, and an empty XPath leaves the existing
			// constraint untouched.
			if (result.HasValue == false) return SelectorResult.Cancel<IEntity>();
			var s = result.Value;
			if (s == null) return SelectorResult.None<IEntity>();
			if (s.Entity != null) Entity = s.Entity;
			if (!String.IsNullOrEmpty(s.XPath)) XPathConstraint = XPathConstraint.FromString(s.XPath);
			return SelectorResult.New(s.Entity);
		}

	
		private IReadOnlyList<Node> GetNodesForRetrieveFromDatabaseDialog(EntityAndConstraint currentSelection)
		{
			var iconManager = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<IIconManager>();

			var allNodes = new List<Node>();

			// Variable nodes appear only outside nanoflows, matching the handling type chosen in
			// GetXPathConstraintContext.
			if (!InsideNanoflow) {
				var variables = new Node(RetrieveAction.ObjectForVariablesNode, "Variables", LightIcons.Entities) { InitiallyExpanded = true };
				foreach (var var in Container.ScopeVariables) {
					variables.Add(GetVariableNode(var, currentSelection, iconManager));
				}
				allNodes.Add(variables);
			}

			var moduleNodes = Trees.GetModuleNodes(GetProject(), module => {
				var moduleNode = new Node(module, module.Name, iconManager.GetIcon(module));
				// Only persistable entities are listed, each carrying an empty XPath, and the
				// current module starts expanded.
				foreach (var entity in module.DomainModel.Entities.Where(e => e.Persistable)) {
					var childNode = new Node(new EntityAndConstraint(entity, ""), entity.Name, iconManager.GetIcon(entity));
					moduleNode.Add(childNode);
				}
				if (module == GetModule()) {
					moduleNode.InitiallyExpanded = true;
				}
				return moduleNode;
			});
			allNodes.AddRange(moduleNodes);

			return allNodes;
		}

		private Node GetVariableNode(Variable var, EntityAndConstraint currentSelection, IIconManager iconManager) {
			var node = new Node(var, var.DisplayMember, iconManager.GetIcon(var));

			// Only variables of a resolved object type get association children; lists and unknown
			// types stay leaf nodes.
			if (var.DataType.IsUnknown) return node;
			if (var.DataType.Kind != DataTypeKind.Object) return node;
			var entity = var.DataType.EntityId.Resolve<IEntity>(this);
			if (entity == null) return node;

			// For a variable named Order this gives " = $Order]". GetEntityNode prefixes "[" and
			// association paths are inserted in front, so one association A yields "[A = $Order]".
			string xPath = " = $" + var.Name + "]";
			// The variable's own entity node is dropped and only its association children are
			// kept, so each child path ends in a comparison with this variable.
			node.AddRange(GetEntityNode(entity, xPath, first: true, currentSelection, iconManager).GetChildren());
			return node;
		}


		private INode GetEntityNode(IEntity entity, string xPath, bool first, EntityAndConstraint currentSelection, IIconManager iconManager)
		{
			var node = new Node(new EntityAndConstraint(entity, "[" + xPath), entity.Name, iconManager.GetIcon(entity));
			// Only persistable associations are followed, and an association whose other side
			// resolves to null is left out.
			foreach (var association in entity.GetAssociations().Where(a => a.Persistable))
			{
				var childNode = new Node(association, association.Name, iconManager.GetIcon(association));
				var otherSide = association.OtherSide(entity);
				if (otherSide != null)
				{
					// When the current selection's XPath ends in this path, the branch is built
					// now so the existing choice can be found in the tree. Other branches are
					// built on expansion, which keeps associations that loop back from expanding
					// without end.
					if (currentSelection.XPath != null && currentSelection.XPath.EndsWith(xPath))
					{
						// Associated entity was part of the selection, so instantiate tree immediately
						childNode.AddRange(AssociatedEntityNodes(first, association, otherSide, entity, xPath, currentSelection, iconManager));
					}
					else
					{
						// Build the associated entity tree only if this is opened (lazy loaded)
						childNode.MakeLazy(() => AssociatedEntityNodes(first, association, otherSide, entity, xPath, currentSelection, iconManager));
					}
					node.Add(childNode);
				}
			}
			return node;
		}

		private List<INode> AssociatedEntityNodes(bool first, IAssociation association, IEntity otherSide, IEntity metaObj, string xPath, EntityAndConstraint currentSelection, IIconManager iconManager)
		{
			// The first step contributes just the association identifier. Deeper steps add
			// "association/entity/" before the path, so a second association B from entity E gives
			// "B/E/A = $Order]".
			string associationPath = first ? "" + association.Identifier : "" + association.Identifier + "/" + metaObj.Identifier + "/";
			return new List<INode>(new[] { GetEntityNode(otherSide, associationPath + xPath, false, currentSelection, iconManager) });
		}

		private void SetXPathConstraint(string s) {
			XPathConstraint = XPathConstraint.FromString(s);
		}

		private XPathConstraintContext GetXPathConstraintContext(IEntity entity)
		{
			// Scope variables are exposed by name and type. The constraint is handled client-side
			// in nanoflows and server-side otherwise.
			return new XPathConstraintContext(this, entity, false, Container.ScopeVariables.Select(v => new XPathVariable(v.Name, v.DataType)), InsideNanoflow ? XPathHandlingType.ClientOnly : XPathHandlingType.ServerOnly);
		}

		public XPathConstraintContext GetXPathConstraintContext() {
			IEntity entity = null;
			// With no EntityId the context is built with a null entity.
			if (EntityId != null) {
				entity = EntityId.Resolve<IEntity>(this);	
			}
			return GetXPathConstraintContext(entity);
		}

		IXPathConstraintContext IXPathConstraintContextProvider.GetXPathConstraintContext() => GetXPathConstraintContext();

		private readonly UndoAware<EntityIdentifier> _entityId;

		[ModelProperty("Entity", SdkName = "entity", Optional = true)]
		public EntityIdentifier EntityId {
			get { return _entityId.Value; }
			set { _entityId.Value = value; }
		}


		private readonly UndoAware<Range> _range;

		[ModelProperty("Range", SdkName = "range")]
		public Range Range {
			get { return _range.Value; }
			set {
				// Range must never be null; every assignment re-parents the new range to this
				// source.
				if (value == null) throw new ArgumentNullException("value");
				_range.Value = value; value.Container = this; }
		}


		private readonly UndoAware<XPathConstraint> _xPathConstraint;

		[ModelProperty("XpathConstraint", SdkName = "xPathConstraint", Optional = true)]
		public XPathConstraint XPathConstraint {
			get { return _xPathConstraint.Value; }
			set { _xPathConstraint.Value = value; }
		}



		private SortItemList sortItemList;

		[ModelProperty("NewSortings", SdkName = "sortItemList")]
		public SortItemList SortItemList
		{
			get { return sortItemList; }
			// As with Range, a null list is rejected and the new list is re-parented.
			set { if (value == null) throw new ArgumentNullException("value"); sortItemList = value; value.Container = this; }
		}


		/// <summary>
		/// The interface callback is wrapped in a UsagesInfo and routed to the public overload.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages) {
			// EntityId is passed as is, null included; the constraint's usages are added only when
			// a constraint exists.
			usages.AddUsage(this, EntityId, "Entity");
			if (XPathConstraint != null) {
				XPathConstraint.CollectUsages(usages.Add, this, "XPath Constraint");
			}
		}


		public override string GetHelpPageName() {
			return "retrieve";
		}
	}
}
