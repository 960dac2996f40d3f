/*
 * Turns an auto-completion state from the query parser into a flat list of suggestion view models
 * for the query editor. The public extension method switches on the concrete state type and hands
 * one shared list to private helpers that each append to it, so the order of the helper calls sets
 * the order of the suggestions. Suggestions come from the definitions reachable in the query
 * scope, the context's parameters, the project's modules and entities, fixed keyword sets, time
 * zones and runtime tokens. Path and right-hand-side states are post-processed against their
 * context and scope before their position or type is read. Any unrecognised state or position type
 * throws ArgumentOutOfRangeException.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.TextEditors;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Oql.Ast;
using Zenranix.Modeler.Oql.AutoCompletion;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Core.View.Oql
{
    internal static class AutoCompleteViewModelBuilderExtensions
    {
        /// <summary>
        /// Resolved once, when the type is first initialised, and shared by every call. Only entity
        /// suggestions take their icon from it; tables, attributes, associations and parameters use
        /// fixed icons.
        /// </summary>
        private static readonly IIconManager iconManager = DIContainer.ServiceLocator.ObsoleteResolve<IIconManager>();

        /// <summary>
        /// Builds a new list on each call. An EmptyState yields an empty list. For a RhsState the
        /// list starts with NULL, followed by scope items with columns, then parameters, then
        /// literals chosen by the left-hand side's type.
        /// </summary>
        public static IEnumerable<AutoCompleteViewModel> GetAutoCompletionItems(this AutoCompletionState stateBuilder)
        {
            var items = new List<AutoCompleteViewModel>();
            switch (stateBuilder)
            {
                case CastAsState _:
                    AddKeywordItems(items, "BOOLEAN", "DATETIME", "FLOAT", "INTEGER", "LONG", "STRING");
                    break;
                case DatePartState _:
                    AddKeywordItems(items, "YEAR", "QUARTER", "MONTH", "DAYOFYEAR", "DAY", "WEEK", "WEEKDAY",
                                    "HOUR", "MINUTE", "SECOND", "MILLISECOND");
                    break;
                case EmptyState _:
                    break;
                case FromClauseState state:
                    // Passing false leaves out columns, so only from elements reachable in the
                    // scope are offered here, followed by every entity in the project.
                    AddScopeItems(items, state.Scope, state.Context, false);
                    AddEntityItems(items, state.Context);
                    break;
                case PathIdentifierState pathIdentifierState:
                    var pathIdentifier = pathIdentifierState.PathIdentifier;
                    // PostProcess must run before Position is read. A null Position means nothing
                    // can be suggested at this point, and the method returns an empty list.
                    pathIdentifier.PostProcess(pathIdentifierState.Context, pathIdentifierState.Scope);
                    if (pathIdentifier.Position == null)
                    {
                        break;
                    }
                    AddPositionItems(items, pathIdentifier.Position, pathIdentifierState.Context, pathIdentifierState.InFromClause);
                    break;
                case ScopeState scopeState:
                    AddScopeItems(items, scopeState.Scope, scopeState.Context, true);
                    AddParameterItems(items, scopeState.Context);
                    break;
                case TimeZoneState _:
                    AddTimeZoneItems(items);
                    break;
                case RhsState rhsState:
                    items.Add(new AutoCompleteViewModel("NULL"));
                    AddScopeItems(items, rhsState.Scope, rhsState.Context, true);
                    AddParameterItems(items, rhsState.Context);
                    AddRhsItems(items, rhsState);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("stateBuilder");
            }
            return items;
        }

        /// <summary>
        /// Looks at every definition reachable from the scope. From elements are always offered.
        /// Plain columns, select-column aliases and association tables are offered only when
        /// addColumns is true, and any other kind of definition is skipped.
        /// </summary>
        private static void AddScopeItems(List<AutoCompleteViewModel> items, OqlScope scope, OqlQueryContext context, bool addColumns)
        {
            foreach (var definition in scope.GetReachableDefinitions())
            {
                if (definition.Value is FromElement)
                {
                    // The definition key is used both as the inserted text and as the starting
                    // point for the display name.
                    var identifier = definition.Key;
                    var name = definition.Key;
                    var valueAsTable = definition.Value as Table;
                    // For an aliased table, the display name adds the entity id, so a table
                    // aliased "o" is shown as "o (" followed by its entity id and ")". The
                    // inserted text is still just the alias.
                    if (valueAsTable?.Alias != null)
                    {
                        name = $"{name} ({valueAsTable.EntityId})";
                    }

                    items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(identifier), name, EtoIcons.Table));
                }
                else if (addColumns)
                {
                    if (definition.Value is OqlColumn valueAsColumn)
                    {
                        items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(valueAsColumn.Name), $"{valueAsColumn.Name} ({valueAsColumn.Type})", EtoIcons.Attribute));
                    }
                    else if (definition.Value is SelectColumn valueAsSelectColumn)
                    {
                        // The alias is inserted unchanged, without going through ValidName. The
                        // column type is computed against the query context.
                        items.Add(new AutoCompleteViewModel(valueAsSelectColumn.Alias, $"{valueAsSelectColumn.Alias} ({valueAsSelectColumn.GetColumnType(context)})", EtoIcons.Attribute));
                    }
                    else if (definition.Value is AssociationTable valueAsAssociationTable)
                    {
                        // The association's full identifier string is shown as the display text.
                        // The inserted key is that same string passed through ValidName.
                        var valueAsString = valueAsAssociationTable.Association.Identifier.ToString();
                        var key = PathIdentifier.ValidName(valueAsString);
                        items.Add(new AutoCompleteViewModel(key, valueAsString, EtoIcons.Association));
                    }
                }
            }
        }

        private static void AddParameterItems(List<AutoCompleteViewModel> items, OqlQueryContext context)
        {
            foreach (var dataSetParameter in context.GetParameters())
            {
                // Each parameter is inserted with a leading $. A parameter named Start is inserted
                // as "$Start" and shown as "$Start (" followed by its type and ")".
                items.Add(new AutoCompleteViewModel($"${dataSetParameter.Name}", $"${dataSetParameter.Name} ({dataSetParameter.Type})", EtoIcons.Parameter));
            }
        }

        private static void AddKeywordItems(List<AutoCompleteViewModel> items, params string[] keywords)
        {
            foreach (var keyword in keywords)
            {
                items.Add(new AutoCompleteViewModel(keyword));
            }
        }

        private static void AddTimeZoneItems(List<AutoCompleteViewModel> items)
        {
            foreach (var timeZone in TimeZones.AllWithUTC)
            {
                // Each zone code is wrapped in single quotes so that it is inserted as a string
                // literal.
                items.Add(new AutoCompleteViewModel($"'{timeZone.Code}'"));
            }
        }

        private static void AddEntityItems(List<AutoCompleteViewModel> items, OqlQueryContext context)
        {
            // Modules are visited in GetOrderedModules order, with app store modules excluded.
            // Every entity in each remaining module is offered under its full identifier.
            foreach (var module in context.GetProject().GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.Exclude))
            {
                foreach (var entity in module.DomainModel.Entities)
                {
                    var valueAsString = entity.Identifier.ToString();
                    var key = PathIdentifier.ValidName(valueAsString);
                    items.Add(new AutoCompleteViewModel(key, valueAsString, iconManager.GetIcon(entity)));
                }
            }
        }

        /// <summary>
        /// Picks literal suggestions from the type of the left-hand side. If Lhs is null, dataType
        /// stays Boolean, so 'true' and 'false' are offered. The branches are checked in order:
        /// boolean, enumeration, DateTime, then object or list. Any other type adds nothing.
        /// </summary>
        private static void AddRhsItems(List<AutoCompleteViewModel> items, RhsState state)
        {
            var dataType = DataType.Boolean;
            if (state.Lhs != null)
            {
                // Lhs must be post-processed before GetExprType is called on it.
                state.Lhs.PostProcess(state.Context, state.Scope);
                dataType = state.Lhs.GetExprType(state.Context);
            }

            if (dataType.IsBoolean)
            {
                AddKeywordItems(items, "'true'", "'false'");
            }
            else if (dataType.IsEnumeration)
            {
                // If the enumeration cannot be resolved, no values are offered. For a resolved
                // one, each value is inserted as its quoted name and shown as its quoted caption
                // followed by the quoted name.
                IEnumeration enumeration = IdentifierUtil.Resolve(dataType.EnumerationId, state.Context);
                if (enumeration != null)
                {
                    foreach (IEnumerationValue value in enumeration.Values)
                    {
                        string key = $"'{value.Name}'";
                        string displayName = $"'{value.Caption}' ('{value.Name}')";
                        items.Add(new AutoCompleteViewModel(key, displayName));
                    }
                }
            }
            else if (dataType.Kind == DataTypeKind.DateTime)
            {
                // Offers the current date-time token, then each begin/end token wrapped as
                // '[%token%]'.
                items.Add(new AutoCompleteViewModel("'" + RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION + "'"));
                foreach (var beginEndToken in RuntimeTokens.GetBeginEndTokens())
                {
                    items.Add(new AutoCompleteViewModel("'[%" + beginEndToken + "%]'"));
                }
            }
            else if (dataType.IsObjectOrList)
            {
                var project = state.Context.GetProject();

                // Token guid (CurrentUser)
                var entity = project.Resolve(dataType.EntityId);
                // The CurrentUser token is offered only when the target entity resolves and is a
                // specialization of the system user entity.
                var systemContext = project.Resolve(SystemModule.UserId);
                if (entity != null && entity.IsSpecializationOf(systemContext))
                {
                    items.Add(new AutoCompleteViewModel("'[%CurrentUser%]'"));
                }

                // Token guid_rolename (UserRole's)
                var userRole = project.Resolve(SystemModule.UserRoleId);
                // One token is added per user role in the project's security settings. A role
                // named Admin, for example, gives '[%UserRole_Admin%]'.
                if (entity != null && entity.IsSpecializationOf(userRole))
                {
                    foreach (IUserRole userRoleValue in project.Security.UserRoles)
                    {
                        items.Add(new AutoCompleteViewModel("'[%UserRole_" + userRoleValue.Name + "%]'"));
                    }
                }
            }
        }

        /// <summary>
        /// Switches on the kind of position the cursor is at. inFromClause only affects
        /// ScopeModulePosition. Any unrecognised position type throws.
        /// </summary>
        private static void AddPositionItems(List<AutoCompleteViewModel> items, AutoCompletionPosition position, OqlQueryContext context, bool inFromClause)
        {
            switch (position)
            {
                case AssociationMemberModulePosition valueAsAssociationMemberModulePosition:
                {
                    // Takes the entity on the other side of the association from the context
                    // object. If there is none, this position adds nothing.
                    var valueAsIEntity = valueAsAssociationMemberModulePosition.Association.OtherSide(valueAsAssociationMemberModulePosition.ContextObject);
                    if (valueAsIEntity != null)
                    {
                        foreach (IEntity nonAbstractEntity in valueAsIEntity.SortedSpecializationsIncludingSelf())
                        {
                            // Keeps only specializations whose full identifier starts with the
                            // typed module name plus a dot. Because the module is already typed,
                            // the inserted key is just the entity name, while the display text is
                            // the full identifier.
                            if (nonAbstractEntity.Identifier.ToString().StartsWith(valueAsAssociationMemberModulePosition.ModuleName + "."))
                            {
                                items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(nonAbstractEntity.Name), nonAbstractEntity.Identifier.ToString(), iconManager.GetIcon(nonAbstractEntity)));
                            }
                        }
                    }

                    break;
                }
                case AssociationMemberPosition valueAsAssociationMemberPosition:
                {
                    // Unlike the module variant above, every specialization is kept and the
                    // inserted key is built from the full identifier.
                    var valueAsIEntity = valueAsAssociationMemberPosition.Association.OtherSide(valueAsAssociationMemberPosition.ContextObject);
                    if (valueAsIEntity != null)
                    {
                        foreach (IEntity nonAbstractEntity in valueAsIEntity.SortedSpecializationsIncludingSelf())
                        {
                            var valueAsString = nonAbstractEntity.Identifier.ToString();
                            var key = PathIdentifier.ValidName(valueAsString);
                            items.Add(new AutoCompleteViewModel(key, valueAsString, iconManager.GetIcon(nonAbstractEntity)));
                        }
                    }

                    break;
                }
                case EntityMemberModulePosition valueAsEntityMemberModulePosition:
                {
                    // Only associations whose CanBeUsedInOql check succeeds are considered. Their
                    // inserted key is the short name, while the display text is the full
                    // identifier.
                    foreach (IAssociation valueAsOrderByAttribute1 in valueAsEntityMemberModulePosition.ContextObject
                                                                                                       .GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false)
                                                                                                       .Where(attribute => attribute.Capabilities.CanBeUsedInOql.Successful))
                    {
                        // Only associations defined in the typed module are kept.
                        if (valueAsOrderByAttribute1.Identifier.ToString().StartsWith(valueAsEntityMemberModulePosition.ModuleName + "."))
                        {
                            items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(valueAsOrderByAttribute1.Name),
                                                                valueAsOrderByAttribute1.Identifier.ToString(), EtoIcons.Association));
                        }
                    }

                    break;
                }
                case EntityMemberPosition valueAsEntityMemberPosition:
                {
                    // ID is always offered first, ahead of the entity's attributes.
                    items.Add(new AutoCompleteViewModel("ID", EtoIcons.Attribute));

                    // Attributes are filtered by their CanBeUsedInOql capability and shown with
                    // NameAndType. The inserted key is the attribute name passed through
                    // ValidName.
                    var attributesToAdd = valueAsEntityMemberPosition.ContextObject
                                                                     .GetAttributes(true, true, true)
                                                                     .Where(attribute => attribute.Capabilities.CanBeUsedInOql)
                                                                     .Select(attribute => new AutoCompleteViewModel(PathIdentifier.ValidName(attribute.Name), attribute.NameAndType, EtoIcons.Attribute));
                    items.AddRange(attributesToAdd);

                    // Associations are added only when the position asks for them. Both the key
                    // and the display text are built from the identifier's FullName.
                    if (valueAsEntityMemberPosition.AddAssociations)
                    {
                        var associationsToAdd = valueAsEntityMemberPosition.ContextObject.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false)
                            .Where(association => association.Capabilities.CanBeUsedInOql.Successful)
                            .Select(association => new AutoCompleteViewModel(PathIdentifier.ValidName(association.Identifier.FullName), association.Identifier.FullName, EtoIcons.Association));
                        items.AddRange(associationsToAdd);
                    }

                    break;
                }
                case ScopeModulePosition valueAsScopeModulePosition:
                    // Scope definitions are matched against the typed module by prefix. Keys that
                    // do not start with the module name plus a dot are skipped.
                    foreach (var definition in valueAsScopeModulePosition.Scope.GetReachableDefinitions())
                    {
                        if (!definition.Key.StartsWith(valueAsScopeModulePosition.ModuleName + "."))
                        {
                            continue;
                        }

                        var originalIdentifier = definition.Key;
                        // Strips the module name and its dot. With module "Sales" and key
                        // "Sales.Order", Substring(6) leaves "Order", which is then passed through
                        // ValidName. The full key stays as the display text.
                        var shortIdentifier = PathIdentifier.ValidName(definition.Key.Substring(valueAsScopeModulePosition.ModuleName.Length + 1));

                        // Tables are checked first, then entities, then association tables. The
                        // continue statements add each definition at most once, and definitions of
                        // any other kind are skipped.
                        if (definition.Value is Table)
                        {
                            items.Add(new AutoCompleteViewModel(shortIdentifier, originalIdentifier, EtoIcons.Table));
                            continue;
                        }

                        if (definition.Value is IEntity entity)
                        {
                            items.Add(new AutoCompleteViewModel(shortIdentifier, originalIdentifier, iconManager.GetIcon(entity)));
                            continue;
                        }

                        if (definition.Value is AssociationTable)
                        {
                            items.Add(new AutoCompleteViewModel(shortIdentifier, originalIdentifier, EtoIcons.Association));
                        }
                    }

                    // Outside a FROM clause only the matching scope definitions are offered.
                    // Inside one, the entities of the named module are appended too.
                    if (!inFromClause)
                    {
                        break;
                    }

                    // The module is looked up by the typed name. If it does not resolve, only the
                    // scope items remain.
                    var moduleByName = IdentifierUtil.Resolve<IModule>(new ModuleIdentifier(valueAsScopeModulePosition.ModuleName), context);
                    if (moduleByName == null)
                    {
                        break;
                    }

                    foreach (var modulePersistentEntity in moduleByName.DomainModel.Entities)
                    {
                        items.Add(new AutoCompleteViewModel(
                                      PathIdentifier.ValidName(modulePersistentEntity.Name),
                                      modulePersistentEntity.Identifier.ToString(),
                                      iconManager.GetIcon(modulePersistentEntity)));
                    }

                    break;
                case TableMemberPosition valueAsTableMemberPosition:
                    // The from element's columns are always offered. Associations follow only if
                    // the element is a Table whose entity id resolves.
                    foreach (var oqlColumn in valueAsTableMemberPosition.FromElement.GetColumns(context))
                    {
                        items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(oqlColumn.Name), $"{oqlColumn.Name} ({oqlColumn.Type})", EtoIcons.Attribute));
                    }

                    if (!(valueAsTableMemberPosition.FromElement is Table valueAsTable))
                    {
                        break;
                    }

                    var entityById = IdentifierUtil.Resolve(valueAsTable.EntityId, context);
                    if (entityById == null)
                    {
                        break;
                    }

                    // Only associations whose CanBeUsedInOql check succeeds are added. Each is
                    // offered under its full identifier, with the key passed through ValidName.
                    foreach (var association in entityById.GetAssociations(true, AssociationDirection.Both, AllowedAssociationType.All, false, false)
                                                          .Where(association => association.Capabilities.CanBeUsedInOql.Successful))
                    {
                        var valueAsString = association.Identifier.ToString();
                        var key = PathIdentifier.ValidName(valueAsString);
                        items.Add(new AutoCompleteViewModel(key, valueAsString, EtoIcons.Association));
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(position));
            }
        }
    }
}
