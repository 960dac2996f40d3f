/*
 * Extends the entity-member completion for the right-hand side of a comparison, always with
 * functions. After the base items it adds "empty" and then the values that fit the left-hand
 * side's type. A boolean side gets true() and false(), an enumeration side gets its quoted value
 * names, and an object or list side gets runtime tokens for the current object, the current user
 * and the user roles.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	internal class RhsExpressionState : EntityMemberState
	{
		private readonly Expr lhs;

		public RhsExpressionState(IXPathConstraintContext context, Expr lhs)
			: base(context, includeFunctions: true)
		{
			this.lhs = lhs;
		}

		internal override List<AutoCompleteViewModel> GetAutoCompletionItems()
		{
			// The base list already holds members, functions, variables and date-time tokens; the
			// items from this class go after them.
			List<AutoCompleteViewModel> items = base.GetAutoCompletionItems();
			AddLocationPathItems(items);
			return items;
		}

		private void AddLocationPathItems(List<AutoCompleteViewModel> items)
		{
			items.Add(new AutoCompleteViewModel("empty"));
			DataType lhsDataType = DataType.Unknown;
			if (lhs != null)
			{
				// The left side is post-processed and then type-checked against a new
				// ErrorCollection, so any errors from that check are discarded and only the data
				// type is used.
				lhs.Postprocess(context);
				lhsDataType = lhs.Check(context, new ErrorCollection());
			}
			if (lhsDataType.IsBoolean)
			{
				items.Add(new AutoCompleteViewModel("true()", FunctionImage));
				items.Add(new AutoCompleteViewModel("false()", FunctionImage));
			}
			else if (lhsDataType.IsEnumeration)
			{
				IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(lhsDataType.EnumerationId, context);
				if (enumeration != null)
				{
					foreach (IEnumerationValue value in enumeration.Values)
					{
						// A value named "Open" with the caption "Is open" inserts "'Open'" and
						// shows "'Is open' ('Open')".
						string name = $"'{value.Name}'";
						string signature = $"'{value.Caption}' ('{value.Name}')";
						items.Add(new AutoCompleteViewModel(name, signature));
					}
				}
			}
			else
			{
				// Any other type, such as a string or a number, gets nothing beyond "empty".
				if (!lhsDataType.IsObjectOrList)
				{
					return;
				}
				if (context.AllowCurrentObject)
				{
					items.Add(new AutoCompleteViewModel("'[%CurrentObject%]'"));
				}
				IEntity rhsEntity = IdentifierUtil.Resolve<IEntity>(lhsDataType.EntityId, context);
				IEntity userEntity = IdentifierUtil.Resolve<IEntity>(SystemModule.UserId, context);
				// '[%CurrentUser%]' is offered only when the compared entity resolves and is a
				// specialization of the system User entity.
				if (rhsEntity != null && rhsEntity.IsSpecializationOf(userEntity))
				{
					items.Add(new AutoCompleteViewModel("'[%CurrentUser%]'"));
				}
				IEntity userRoleEntity = IdentifierUtil.Resolve<IEntity>(SystemModule.UserRoleId, context);
				// Role tokens need three things: LimitTokens is off, the entity resolves, and the
				// entity specializes UserRole.
				if (context.LimitTokens || rhsEntity == null || !rhsEntity.IsSpecializationOf(userRoleEntity))
				{
					return;
				}
				foreach (IUserRole role in context.GetProject().Security.UserRoles)
				{
					// Each project user role R yields "'[%UserRole_R%]'".
					items.Add(new AutoCompleteViewModel("'[%UserRole_" + role.Name + "%]'"));
				}
			}
		}
	}
}
