/*
 * Builds completion items for the right-hand side of a comparison, based on the expression on the
 * left. The list starts with NULL, followed by scope items and parameters from the base state. It
 * then adds values that suit the left operand's type: quoted true and false, enumeration values,
 * date-time tokens, or current-user and user-role tokens for user and role objects.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using AutoCompleteViewModel = Zenranix.Modeler.Controls.TextEditors.AutoCompleteViewModel;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.AutoCompletion;

internal class RhsState : AutoCompletionState {
  private readonly OqlScope scope;
  private readonly Expr lhs;

  internal RhsState(OqlQueryContext context, OqlScope scope, Expr lhs) : base(context) {
    this.scope = scope;
    this.lhs = lhs;
  }

  internal override List<AutoCompleteViewModel> GetItems()
  {
    List<AutoCompleteViewModel> items = [new AutoCompleteViewModel("NULL")];
    AddScopeItems(items, scope, true);
    AddParameterItems(items);
    AddRhsItems(items);
    return items;
  }

  private void AddRhsItems(List<AutoCompleteViewModel> items) {
    DataType type = DataType.Boolean;
    // The left operand is post-processed against the scope before its type is read. With no left
    // operand the type stays Boolean, so 'true' and 'false' are offered.
    if (lhs != null) {
      lhs.PostProcess(Context, scope);
      type = lhs.GetExprType(Context);
    }

    if (type.IsBoolean) {
      AddKeywordItems(items, ["'true'","'false'"]);
    } else if (type.IsEnumeration) {
      IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(type.EnumerationId, Context);
      if (enumeration != null) {
        foreach (var v in enumeration.Values) {
          // The inserted text is the quoted value name and the display adds the caption. For
          // example, a value named Open with caption "Is open" is inserted as 'Open' and shown as
          // 'Is open' ('Open').
          string equals = $"'{v.Name}'";
          string display = $"'{v.Caption}' ('{v.Name}')";
          items.Add(new AutoCompleteViewModel(equals, display));
        }
      }
    } else if (type.Kind == DataTypeKind.DateTime) {
      // For DateTime, the current date-time token comes first, then every begin/end token wrapped
      // as '[%token%]'.
      items.Add(new AutoCompleteViewModel("'" + RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION + "'"));
      foreach (string s in RuntimeTokens.GetBeginEndTokens()) {
        items.Add(new AutoCompleteViewModel("'[%" + s + "%]'"));
      }
    } else if (type.IsObjectOrList) {
      // Tokens are offered only when the entity resolves. The current-user token is added for
      // specializations of the system user entity, and one '[%UserRole_name%]' token per project
      // role is added for specializations of the user role entity.
      IProject project = Context.GetProject();
      IEntity entity = project.Resolve<IEntity>(type.EntityId);
      IEntity user = project.Resolve<IEntity>(SystemModule.UserId);
      if (entity != null && entity.IsSpecializationOf(user)) {
        items.Add(new AutoCompleteViewModel("'[%CurrentUser%]'"));
      }
      IEntity role = project.Resolve<IEntity>(SystemModule.UserRoleId);
      if (entity != null && entity.IsSpecializationOf(role)) {
        foreach (IUserRole r in project.Security.UserRoles) {
          items.Add(new AutoCompleteViewModel("'[%UserRole_" + r.Name + "%]'"));
        }
      }
    }
  }
}
