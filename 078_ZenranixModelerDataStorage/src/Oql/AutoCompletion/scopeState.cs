/*
 * Supplies completion items where any name from the scope may appear. It collects the scope's
 * items and then the query parameters through the base-state helpers, and adds no keywords or
 * literal values of its own.
 */
using System.Collections.Generic;
using AutoCompleteViewModel = Zenranix.Modeler.Controls.TextEditors.AutoCompleteViewModel;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.AutoCompletion;

internal class ScopeState : AutoCompletionState {
  private readonly OqlScope scope;

  internal ScopeState(OqlQueryContext context, OqlScope scope) : base(context) {
    this.scope = scope;
  }

  internal override List<AutoCompleteViewModel> GetItems() {
    List<AutoCompleteViewModel> items = [];
    AddScopeItems(items, scope, true);
    AddParameterItems(items);
    return items;
  }
}
