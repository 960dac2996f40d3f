/*
 * Defines a retrieve source that follows an association from an object variable in the enclosing
 * flow's scope, plus a helper that computes the resulting data type. The result type comes from
 * resolving the start variable's entity and the chosen association, then asking the association
 * for its type as seen from that entity. Check reports missing settings, a non-object start
 * variable, or an entity that sits on neither side of the association. The editor control opens a
 * tree dialog of object variables and their entities' associations; picking a node sets both the
 * start variable name and the association identifier together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClassAttribute("Microflows", "AssociationRetrieveSource", SdkName = "Microflows$AssociationRetrieveSource")]
	[UIName("By association")]
	public sealed class AssociationRetrieveSource :
		RetrieveSource,
		IHasUsages
	{
		public const string DEFAULT_START_VARIABLE_NAME = "";

		private readonly UndoAware<string>
			_startVariableName;

		private readonly UndoAware<AssociationIdentifier>
			_associationId;

		/// <summary>
		/// The start variable is matched by name among the container's scope variables; a missing
		/// or non-object variable gives Unknown, otherwise the helper resolves the type from the
		/// association.
		/// </summary>
		public override DataType VariableDataType
		{
			get
			{
				Variable startVariable = Container.ScopeVariables.FirstOrDefault(v => v.Name == StartVariableName);
				if (startVariable == null || !startVariable.DataType.IsObject)
					return DataType.Unknown;

				return AssociationRetrieveSourceHelpers.GetVariableAssociationDataType(this, startVariable, AssociationId);
			}
		}

		/// <summary>
		/// This is the entity of the start variable, not of the retrieved objects; it is null when
		/// no variable matches or its type carries no entity identifier.
		/// </summary>
		public IEntity Entity
		{
			get
			{
				Variable startVariable = Container.ScopeVariables.FirstOrDefault(v => v.Name == StartVariableName);
				if (startVariable == null || startVariable.DataType.EntityId == null)
					return null;

				return startVariable.DataType.EntityId.Resolve<IEntity>(this);
			}
		}

		public override void Check(IProblems problems)
		{
			// A missing start variable or association produces one error and stops, so the later
			// steps never try to resolve a null identifier.
			if (StartVariableName == "" || AssociationId == null)
			{
				problems.AddError(ProblemDescriptions.CE0018__ASSOCIATION_PROPERTY_REQUIRED_FOR_BY_ASSOCIATION_DATA_SOURCE).At(this);
				return;
			}
			Variable startVariable = Container.Container.FindScopeVariable(StartVariableName);
			IAssociation association = AssociationId?.Resolve<IAssociation>(this);
			// When the variable or the association cannot be found, no further error is added
			// here.
			if (startVariable != null && association != null)
			{
				if (startVariable.DataType.IsUnknown || startVariable.DataType.Kind != DataTypeKind.Object)
				{
					problems.AddError(ProblemDescriptions.CE0019__VARIABLE_USED_AS_START_POINT_MUST_BE_OF_TYPE_OBJECT).At(this);
					return;
				}
				IEntity entity = startVariable.DataType.EntityId.Resolve<IEntity>(this);
				// The start entity must be on at least one end of the association, either as
				// parent or as child.
				if (!entity.IsParentOf(association) && !entity.IsChildOf(association))
				{
					problems.AddError(ProblemDescriptions.CE0020__VARIABLE_OF_TYPE_NOT_CONNECTED_TO_ASSOCIATION(StartVariableName, entity.ToString(), AssociationId.ToString())).At(this);
				}
			}
		}

		/// <summary>
		/// Only a matching name is replaced, so renames of unrelated variables leave this source
		/// unchanged.
		/// </summary>
		public override void RenameVariable(string oldName, string newName)
		{
			if (StartVariableName == oldName)
				StartVariableName = newName;
		}

		/// <summary>
		/// The list holds at most one name: the start variable, when it is set.
		/// </summary>
		public override IList<string> GetUsedVariables()
		{
			if (StartVariableName != "")
				return ObjectUtil.Singleton(StartVariableName);

			return ListUtil.New<string>();
		}

		/// <summary>
		/// The selector's value pairs the start variable and the association, so Set writes both
		/// properties at once; Validate checks the association before the variable.
		/// </summary>
		public override void CollectControls(IGroup form, GroupBoxSpec retrieveGrp)
		{
			retrieveGrp.AddSelector<VariableAndAssociation>("Association",
					SelectAssociation)
				.Get(() =>
				{
					return new VariableAndAssociation(
						this,
						StartVariableName,
						AssociationId);
				})
				.Set(v =>
				{
					// A cleared selection resets both properties.
					if (v != null)
					{
						StartVariableName = v.StartVariableName;
						AssociationId = ObjectUtil.Apply(v.Association, a => a.Identifier, null);
					}
					else
					{
						StartVariableName = null;
						AssociationId = null;
					}
				})
				.Validate(() =>
				{
					if (AssociationId == null)
						return Validation.BlockingError("Please select an association.");
					if (string.IsNullOrEmpty(StartVariableName))
						return Validation.BlockingError("Please select an input variable.");
					return null;
				});
		}

		private SelectorResult<VariableAndAssociation> SelectAssociation(
			VariableAndAssociation selection)
		{
			List<Zenranix.Modeler.Controls.Tree.Node> nodes =
				GetNodesForSelectAssociationDialog();
			return CommonSelectors.Select<VariableAndAssociation>("Select Association", nodes, selection);
		}

		/// <summary>
		/// The tree has one root keyed by RetrieveAction.ObjectForVariablesNode, a child per object
		/// variable and a grandchild per association, for example a variable whose entity has two
		/// associations gets two selectable child nodes.
		/// </summary>
		private List<Zenranix.Modeler.Controls.Tree.Node> GetNodesForSelectAssociationDialog()
		{
			var nodes = new List<Zenranix.Modeler.Controls.Tree.Node>();
			Zenranix.Modeler.Controls.Tree.Node node = new Zenranix.Modeler.Controls.Tree.Node(
				RetrieveAction.ObjectForVariablesNode,
				"Variables",
				EtoIcons.Entities,
				false,
				true,
				false);
			// Unknown and non-object types, lists included, are skipped, so only single objects
			// can start an association retrieve.
			foreach (Variable scopeVariable in Container.ScopeVariables)
				if (!scopeVariable.DataType.IsUnknown)
					if (scopeVariable.DataType.Kind == DataTypeKind.Object)
					{
						Zenranix.Modeler.Controls.Tree.Node node1 = new Zenranix.Modeler.Controls.Tree.Node(
							scopeVariable,
							scopeVariable.DisplayMember,
							EtoIcons.Parameter,
							false,
							true,
							false);
						node.Add(node1);
						IEntity entity = scopeVariable.DataType.EntityId.Resolve<IEntity>(this);
						// If the entity does not resolve, the variable stays in the tree without
						// any association nodes.
						if (entity != null)
						{
							foreach (IAssociation association in entity.GetAssociations(true,
								AssociationDirection.Both, AllowedAssociationType.All))
							{
								// The label shows the association name with its data type as seen
								// from this variable's entity.
								string text = string.Format("{0} ({1})", association.Name,
									association.GetDataType(entity));
								Zenranix.Modeler.Controls.Tree.Node node2 =
									new Zenranix.Modeler.Controls.Tree.Node(
										new VariableAndAssociation(
											association,
											scopeVariable.Name,
											association.Identifier),
										text,
										EtoIcons.Association,
										false,
										true,
										false);
								node1.Add(node2);
							}
						}
					}

			nodes.Add(node);
			return nodes;
		}

		public AssociationRetrieveSource(RetrieveAction container) : base(container)
		{
			// Both settings start unset, which Check reports as CE0018 until they are chosen.
			_startVariableName = new UndoAware<string>(this, "", false);
			_associationId = new UndoAware<AssociationIdentifier>(this, null, false);
		}

		[ModelPropertyAttribute("StartVariableName", SdkName = "startVariableName")]
		public string StartVariableName
		{
			get { return _startVariableName.Value; }
			set { _startVariableName.Value = value; }
		}

		[ModelPropertyAttribute("AssociationId", SdkName = "association", Optional = true)]
		public AssociationIdentifier AssociationId
		{
			get { return _associationId.Value; }
			set { _associationId.Value = value; }
		}

		/// <summary>
		/// The interface member wraps the callback and forwards to the public overload.
		/// </summary>
		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, AssociationId, "Association");
		}
		
		public override string GetHelpPageName()
		{
			return "retrieve";
		}
	}

	public static class AssociationRetrieveSourceHelpers
	{
		/// <summary>
		/// Returns Unknown when either the start entity or the association fails to resolve; the
		/// start variable must have an entity identifier.
		/// </summary>
		public static DataType GetVariableAssociationDataType(IHasContext context, IVariable startVariable, AssociationIdentifier associationIdentifier)
		{
			IEntity entity = startVariable.DataType.EntityId.Resolve<IEntity>(context);
			IAssociation association = associationIdentifier.Resolve<IAssociation>(context);
			if (entity == null || association == null)
			{
				return DataType.Unknown;
			}
			return association.GetDataType(entity);
		}
	}
}
