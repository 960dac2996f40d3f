/*
 * An abstract list operation that picks one member of the list's entity, either an attribute or an
 * association, plus an expression to compare it with. The chosen member is stored only as an
 * undo-aware identifier and is resolved against this object on every read, so Attribute,
 * Association and Member always reflect the current model. Check validates in a fixed order: the
 * list from the base class, then the member, then whether the entity offers it, then the
 * expression. The nested form part offers the same filtered member set that Check accepts, and
 * drops a stale member before commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Actions
{
	/// <summary>
	/// At most one of AttributeId and AssociationId is meant to be set at a time; the Member setter
	/// enforces this by clearing both before assigning one.
	/// </summary>
	[ModelClass("Microflows", "InspectAttribute", SdkName = "Microflows$InspectAttribute")]
	public abstract class InspectAttribute : ListOperation, IPostprocess, IHasUsages
	{
		[ModelProperty("Expression", RetentionType.Persistable, SdkName = "expression", Optional = true)]
		public MicroflowExpression Expression
		{
			get
			{
				return _expression.Value;
			}
			set
			{
				_expression.Value = value;
			}
		}

		[ModelProperty("ExpressionModel", RetentionType.StructureOnly, SdkName = "expressionModel")]
		public Expression ExpressionModel
		{
			get
			{
				return _expressionModel.Value;
			}
			set
			{
				// Null is rejected, and the new expression is re-parented to this object; the
				// constructor seeds a NoExpression, so the getter never returns null.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_expressionModel.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("Attribute", RetentionType.Persistable, SdkName = "attribute", Optional = true)]
		public AttributeIdentifier AttributeId
		{
			get
			{
				return _attributeId.Value;
			}
			set
			{
				_attributeId.Value = value;
			}
		}

		[ModelProperty("Association", RetentionType.Persistable, SdkName = "association", Optional = true)]
		public AssociationIdentifier AssociationId
		{
			get
			{
				return _associationId.Value;
			}
			set
			{
				_associationId.Value = value;
			}
		}

		private IAttr Attribute
		{
			get
			{
				// Nothing is cached: each read resolves the stored identifier again in this
				// object's context.
				return this.AttributeId.Resolve(this);
			}
			set
			{
				// Only the identifier is stored, so the attribute object itself is never held by
				// this action.
				this.AttributeId = (value == null) ? null : ObjectUtil.Apply<IAttr, AttributeIdentifier>(value, (IAttr v) => v.Identifier, null);
			}
		}

		private IAssociation Association
		{
			get
			{
				return this.AssociationId.Resolve(this);
			}
			set
			{
				this.AssociationId = ((value == null) ? null : ObjectUtil.Apply<IAssociation, AssociationIdentifier>(value, (IAssociation v) => v.Identifier, null));
			}
		}

		private IIdentifiable Member
		{
			get
			{
				// An attribute takes precedence: if both identifiers were set, the association
				// would be ignored here.
				if (this.Attribute != null)
				{
					return this.Attribute;
				}
				return this.Association;
			}
			set
			{
				// Clearing both first guarantees that assigning an attribute drops any old
				// association and vice versa; a null value leaves no member.
				this.Attribute = null;
				this.Association = null;
				IAttr attr = value as IAttr;
				if (attr != null)
				{
					this.Attribute = attr;
					return;
				}
				// Any non-null value that is not an attribute must be an association, otherwise
				// this cast throws after both identifiers were already cleared.
				this.Association = (IAssociation)value;
			}
		}

		/// <summary>
		/// Compares by reference, so a member is valid only if it is among the filterable or
		/// calculated attributes or the associations that the entity itself returns.
		/// </summary>
		/// <summary>
		/// The entity of the list variable's type. It follows the list variable when that changes.
		/// </summary>
		public IEntity Entity
		{
			get { return this.GetListType().EntityId.Resolve(this); }
		}

		private static bool IsValidMembersForFindOrFilter(IEntity entity, IIdentifiable member)
		{
			// Both candidate sequences are rebuilt into lists on every call, so the result follows
			// current entity changes.
			bool flag = InspectAttribute.GetAttributes(entity).ToList<IAttr>().Exists((IAttr a) => a == member);
			bool flag2 = InspectAttribute.GetAssociations(entity).ToList<IAssociation>().Exists((IAssociation a) => a == member);
			return flag || flag2;
		}

		private static IEnumerable<IAttr> GetAttributes(IEntity entity)
		{
			// An attribute qualifies if its filterability check succeeds or if it is calculated;
			// the combo box uses this same list, so the UI only offers members that Check will
			// accept.
			return entity.GetAttributes(true, true, true).Where((IAttr a) => a.Capabilities.IsFilterable.Successful || a.IsCalculated);
		}

		private static IEnumerable<IAssociation> GetAssociations(IEntity entity)
		{
			// Associations are taken in the normal direction and of every allowed type, shared by
			// validation and the member selector.
			return entity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All, true);
		}

		public void Postprocess()
		{
			Microflows.Expressions.MicroflowExpression expression = this.Expression;
			if (expression == null)
			{
				return;
			}
			// The entity may not resolve; the context then still types by attribute if one is set,
			// and otherwise has no expected type.
			expression.PostProcess(this.CreateExpressionContextForEntity(this.GetListType().EntityId.Resolve(this)));
		}

		public override void Check(IProblems problems)
		{
			// Base errors are reported but do not stop the checks below; each check here returns
			// early, so at most one member or expression error is added.
			base.Check(problems);
			if (this.Member == null)
			{
				problems.AddError(ProblemDescriptions.CE0091__NO_MEMBER_SELECTED).At(this);
				return;
			}
			DataType listType = this.GetListType();
			IEntity entity = listType.EntityId.Resolve(this);
			// When the list type has no resolvable entity, membership is not checked and
			// validation moves on to the expression.
			if (entity != null && !InspectAttribute.IsValidMembersForFindOrFilter(entity, this.Member))
			{
				problems.AddError(ProblemDescriptions.CE0092__NOT_MEMBER_OF(this.Member.TypeAndName(false, true), entity.TypeAndName(true, true))).At(this);
				return;
			}
			if (this.Expression == null)
			{
				problems.AddError(ProblemDescriptions.CE0093__NO_EQUALITY_EXPRESSION_ENTERED).At(this);
				return;
			}
			// The label "Equals" matches the caption of the expression editor in the form.
			this.Expression.Check(this, problems, "Equals");
		}

		/// <summary>
		/// The expected expression type follows the member: the attribute's own data type, or for
		/// an association the entity on the other side. For example, a ReferenceSet from Order to
		/// Product, seen from Order, expects an IdList of Product, while a plain reference expects
		/// a single Id.
		/// </summary>
		private IMicroflowExpressionContext CreateExpressionContextForEntity(IEntity entity)
		{
			if (this.Attribute != null)
			{
				// The attribute branch builds the context through the microflow with the
				// container's scope variables, unlike the two container-based branches below.
				return base.Container.GetMicroflow().CreateExpressionContext(base.Container.ScopeVariables, new DataType[]
				{
					DataType.FromAttribute(this.Attribute)
				});
			}
			if (entity != null && this.Association != null)
			{
				List<DataType> list = new List<DataType>();
				IEntity entity2 = this.Association.OtherSide(entity);
				// If the other side cannot be resolved, the list stays empty and the context has
				// no expected type.
				if (entity2 != null)
				{
					if (this.Association.Type == AssociationType.ReferenceSet)
					{
						list.Add(DataType.IdList(entity2));
					}
					else
					{
						list.Add(DataType.Id(entity2));
					}
				}
				return base.Container.CreateExpressionContext(list.ToArray());
			}
			return base.Container.CreateExpressionContext(Array.Empty<DataType>());
		}

		public override IFormPart GetFormPart(List<Variable> scopeVariables)
		{
			return new InspectAttribute.FormPart(this, scopeVariables);
		}

		public override void RenameVariable(string oldName, string newName)
		{
			base.RenameVariable(oldName, newName);
			// RenameVariable returns an expression that is assigned back, so the rename goes
			// through the undo-aware setter.
			this.Expression = ((this.Expression != null) ? this.Expression.RenameVariable(oldName, newName) : null);
		}

		public override IEnumerable<string> GetUsedVariables()
		{
			IEnumerable<string> enumerable = base.GetUsedVariables();
			if (this.Expression != null)
			{
				// The expression's variables are appended after the list name; duplicates are not
				// removed.
				enumerable = enumerable.Concat(this.Expression.GetReferredVariables());
			}
			return enumerable;
		}

		protected InspectAttribute(ListOperationAction container) : base(container)
		{
			// Defaults: no expression, a NoExpression model and no identifiers, so a fresh action
			// has no member and Check reports that first.
			this._expression = new UndoAware<Microflows.Expressions.MicroflowExpression>(this, null, false);
			this._expressionModel = new UndoAware<Expression>(this, new NoExpression(this), false);
			this._attributeId = new UndoAware<AttributeIdentifier>(this, null, false);
			this._associationId = new UndoAware<AssociationIdentifier>(this, null, false);
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
		public virtual void CollectUsages(UsagesInfo usages)
		{
			// Both identifiers are passed whichever one is set; expression usages are added only
			// when an expression exists.
			usages.AddUsage(this, this.AttributeId, "Attribute");
			usages.AddUsage(this, this.AssociationId, "Association");
			Microflows.Expressions.MicroflowExpression expression = this.Expression;
			if (expression == null)
			{
				return;
			}
			expression.CollectUsages(this, usages, "Expression");
		}

		public override string GetHelpPageName()
		{
			return "list-operation";
		}

		private readonly UndoAware<Microflows.Expressions.MicroflowExpression> _expression;

		private readonly UndoAware<Expression> _expressionModel;

		private readonly UndoAware<AttributeIdentifier> _attributeId;

		private readonly UndoAware<AssociationIdentifier> _associationId;

		/// <summary>
		/// Adds the member combo box and the "Equals" expression editor after the base list
		/// selector.
		/// </summary>
		private class FormPart : ListOperationFormPart
		{
			public FormPart(InspectAttribute inspectMember, IList<Variable> scopeVariables) : base(inspectMember, scopeVariables)
			{
				this.inspectMember = inspectMember;
			}

			public override void CollectControls(IGroup grp)
			{
				base.CollectControls(grp);
				this.AddAttributeSelector(grp);
				this.AddExpressionEditor(grp);
			}

			private static string GetMemberDescription(IEntity entity, IIdentifiable member)
			{
				IAttr attr = member as IAttr;
				if (attr != null)
				{
					return attr.NameAndType;
				}
				return ((IAssociation)member).NameAndType(entity);
			}

			private void AddAttributeSelector(IGroup grp)
			{
				DataType listType = this.inspectMember.GetListType();
				List<IIdentifiable> list = new List<IIdentifiable>();
				IEntity entity = listType.EntityId.Resolve(this.inspectMember);
				// Members are offered only when the list variable's type is a list with a
				// resolvable entity; otherwise the combo box is empty.
				if (entity != null && listType.IsList)
				{
					list.AddRange(InspectAttribute.GetAttributes(entity));
					list.AddRange(InspectAttribute.GetAssociations(entity));
				}
				// Selections go through the Member setter, so picking an association clears a
				// previously chosen attribute.
				grp.AddComboBox("Member", list, (IIdentifiable m) => InspectAttribute.FormPart.GetMemberDescription(entity, m)).Get(() => this.inspectMember.Member).Set(delegate(IIdentifiable v)
				{
					this.inspectMember.Member = v;
				});
			}

			private void AddExpressionEditor(IGroup grp)
			{
				// The entity is captured when the editor is built, while the member is read each
				// time the context lambda runs.
				IEntity entity = this.inspectMember.GetListType().EntityId.Resolve(this.inspectMember);
				grp.AddExpressionEditor("Equals", PointerUtil.New<Microflows.Expressions.MicroflowExpression>(() => this.inspectMember.Expression, delegate(Microflows.Expressions.MicroflowExpression v)
				{
					this.inspectMember.Expression = v;
				}), () => this.inspectMember.CreateExpressionContextForEntity(entity));
			}

			public override bool BeforeCommit()
			{
				// A member left over from a previously selected list is dropped here instead of
				// being saved.
				this.ClearMemberIfInvalid();
				return base.BeforeCommit();
			}

			private void ClearMemberIfInvalid()
			{
				if (this.inspectMember.Member == null)
				{
					return;
				}
				DataType listType = this.inspectMember.GetListType();
				// The member is cleared if the variable is not a list, if its entity cannot be
				// resolved, or if the entity no longer offers the member.
				if (listType.IsList)
				{
					IEntity entity = listType.EntityId.Resolve(this.inspectMember);
					if (entity != null && InspectAttribute.IsValidMembersForFindOrFilter(entity, this.inspectMember.Member))
					{
						return;
					}
				}
				this.inspectMember.Member = null;
			}

			private readonly InspectAttribute inspectMember;
		}
	}
}
