/*
 * Defines auto-completion positions, each of which can append completion items for one place in an
 * OQL text. These places are the members of a FROM element, the entities at the far end of an
 * association, and names qualified by a module prefix. Each position is built with the objects it
 * needs and is later asked to fill a list through AddAutoCompletionItems. The first text of each
 * item is passed through PathIdentifier.ValidName, while the second carries the full identifier or
 * a description. The module variants keep only names whose identifier starts with the module name
 * followed by a dot.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using AutoCompleteViewModel = Zenranix.Modeler.Controls.TextEditors.AutoCompleteViewModel;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.AutoCompletion;

internal class TableMemberPosition : AutoCompletionPosition {
  private readonly FromElement fromElement;

  internal TableMemberPosition(FromElement fromElement) {
    this.fromElement = fromElement;
  }

  internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause) {
    // Add columns
    var columns = fromElement.GetColumns(context);
    foreach (var c in columns) {
      items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(c.Name), c.Name + " (" + c.Type + ")", columnIcon));
    }

    // Add associations (in case of Table only)
    if (fromElement is Table) {
      IEntity contextObject = IdentifierUtil.Resolve<IEntity>(((Table)fromElement).MetaObjectId, context);
      if (contextObject != null) {
        var associations = contextObject.GetAssociations(true, AssociationDirection.Both);
        foreach (IAssociation a in associations) {
          string text = a.Identifier.ToString();
          string equalsShortname = PathIdentifier.ValidName(text);
          items.Add(new AutoCompleteViewModel(equalsShortname, text, associationIcon));
        }
      }
    }
  }
}
  
internal class AssociationMemberPosition : AutoCompletionPosition {
  private readonly IEntity contextObject;
  private readonly IAssociation association;
  internal AssociationMemberPosition(IEntity contextObject, IAssociation association) {
    this.contextObject = contextObject;
    this.association = association;
  }

  internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause) {
    // Add subobjects
    IEntity endContextObject = association.OtherSide(contextObject);
    // When the association has no resolvable other side for this entity, no items are added.
    if (endContextObject != null) {
      // The target entity is listed together with its specializations, in the order
      // SortedSpecializationsIncludingSelf returns them.
      foreach (var sub in endContextObject.SortedSpecializationsIncludingSelf()) {
        string text = sub.Identifier.ToString();
        string equalsShortname = PathIdentifier.ValidName(text);
        items.Add(new AutoCompleteViewModel(equalsShortname, text, ImageRegistry.GetEto(sub)));
      }
    }
  }
}

internal class ScopeModulePosition : AutoCompletionPosition {
  private readonly OqlScope scope;
  private readonly string moduleName;

  internal ScopeModulePosition(OqlScope scope, string moduleName) {
    this.scope = scope;
    this.moduleName = moduleName;
  }

  internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause) {
    // Add entities and tables in the module as assigned in the query
    foreach (var definition in scope.GetReachableDefinitions()) {
      // The prefix includes the dot, so module "Sales" matches the key "Sales.Order" but not
      // "SalesArchive.Order". For that key, the first text is ValidName("Order") and the second is
      // "Sales.Order".
      if (definition.Key.StartsWith(moduleName + ".")) {
        string text = definition.Key;
        string equalsShortname = PathIdentifier.ValidName(definition.Key.Substring(moduleName.Length + 1));
        // Definitions of any other kind are skipped. Tables, entities and associations each get
        // their own icon.
        if (definition.Value is Table) {
          items.Add(new AutoCompleteViewModel(equalsShortname, text, tableIcon));
        } else if (definition.Value is IEntity) {
          items.Add(new AutoCompleteViewModel(equalsShortname, text, ImageRegistry.GetEto(definition.Value)));
        } else if (definition.Value is MetaObjectAssociation) {
          items.Add(new AutoCompleteViewModel(equalsShortname, text, associationIcon));
        }
      }
    }

    // In FROM clause: add entities in the module
    if (inFromClause) {
      // Lookup Module
      ModuleIdentifier identifier = new ModuleIdentifier(moduleName);
      IModule module = IdentifierUtil.Resolve<IModule>(identifier, context);
      if (module != null) {
        foreach (IEntity e in module.DomainModel.Entities) {
          items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(e.Name), e.Identifier.ToString(), ImageRegistry.GetEto(e)));
        }
      }
    }
  }
}

internal class MetaObjectMemberModulePosition : AutoCompletionPosition {
  private readonly IEntity contextObject;
  private readonly string moduleName;
    
  internal MetaObjectMemberModulePosition(IEntity contextObject, string moduleName) {
    this.contextObject = contextObject;
    this.moduleName = moduleName;
  }

  internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause) {
    // Add association names filtered by module
    var a = contextObject.GetAssociations(true, AssociationDirection.Both);
    foreach (IAssociation association in a) {
      // The filter uses the full identifier, but the first text of each item is built from the
      // association's plain name.
      if (association.Identifier.ToString().StartsWith(moduleName + ".")) {
        items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(association.Name), association.Identifier.ToString(), associationIcon));
      }
    }
  }
}

internal class AssociationMemberModulePosition : AutoCompletionPosition {
  private readonly IEntity contextObject;
  private readonly IAssociation association;
  private readonly string moduleName;
    
  internal AssociationMemberModulePosition(IEntity contextObject, IAssociation association, string moduleName) {
    this.contextObject = contextObject;
    this.association = association;
    this.moduleName = moduleName;
  }

  internal override void AddAutoCompletionItems(IHasContext context, List<AutoCompleteViewModel> items, bool inFromClause) {
    var endContextObject = association.OtherSide(contextObject);
    if (endContextObject != null) {
      foreach (IEntity s in endContextObject.SortedSpecializationsIncludingSelf()) {
        // Like the association member position, but only target entities or specializations whose
        // identifier is in the given module are kept.
        if (s.Identifier.ToString().StartsWith(moduleName + ".")) {
          items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(s.Name), s.Identifier.ToString(), ImageRegistry.GetEto(s)));
        }
      }
    }
  }
}
