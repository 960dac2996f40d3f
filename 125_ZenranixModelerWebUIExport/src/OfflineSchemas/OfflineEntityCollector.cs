/*
 * Works out which persistable entities a navigation profile needs offline, and with which sync
 * mode each. A private visitor walks the project from the profile's entry point for every user
 * role, skipping microflows. It records entities found in data sources, attribute and
 * widget-property paths, create and retrieve actions, nanoflow expressions, JavaScript action
 * return types and clear-from-client actions. Queried entities take the query mode and override
 * earlier entries, while merely used entities take the used mode and never replace an entry.
 * Collect then widens every recorded entity to its specializations, and any specialization that
 * was not recorded itself gets the derived mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Navigation;
using Zenranix.Modeler.WebUI.Navigation;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.MicroflowActions.ClearFromClientActions;
using Zenranix.Modeler.WebUI.Offline;
using Zenranix.Modeler.WebUI.Visitors;

namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
    [Service]
    internal class OfflineEntityCollector : IOfflineEntityCollector
    {
        private IUsagesProvider usagesProvider;

        public OfflineEntityCollector(IUsagesProvider usagesProvider)
        {
            this.usagesProvider = usagesProvider;
        }

        /// <summary>
        /// One visitor is shared across all roles, so findings accumulate. Because query entries
        /// always overwrite and used entries only fill gaps, an entity's final mode does not depend
        /// on the order in which roles or objects are visited.
        /// </summary>
        public IEnumerable<OfflineEntity> Collect(NavigationProfileBase profile, OfflineEntitySyncMode querySyncMode, OfflineEntitySyncMode usedEntitySyncMode, OfflineEntitySyncMode derivedEntitySyncMode)
        {
            OfflineWidgetVisitor visitor = new OfflineWidgetVisitor(usagesProvider, querySyncMode, usedEntitySyncMode);

            profile.GetProject().Security.UserRoles.ForEach(role =>
            {
                visitor.Visit(profile.GetEntryPoint(role));
            });

            IDictionary<EntityIdentifier, OfflineEntity> offlineEntities = visitor.OfflineEntities;

            // Each recorded entity expands to itself plus its specializations. For example, if A
            // was recorded and has an unrecorded specialization B, the result holds A with its
            // recorded mode and B with the derived mode. An identifier that does not resolve is
            // kept as it is. Distinct is applied because one specialization can be reached from
            // several recorded generalizations.
            return offlineEntities.Keys
                .SelectMany(entityId => IdentifierUtil.Resolve<IEntity>(entityId, profile)?.SpecializationsIncludingSelf().Select(e => e.Identifier) ?? new EntityIdentifier[] { entityId })
                .Select(entityId => offlineEntities.GetOrDefault(entityId) ?? new OfflineEntity(entityId, derivedEntitySyncMode))
                .Distinct();
        }

        private class OfflineWidgetVisitor : ProjectVisitor
        {
            private IUsagesProvider usagesProvider;
            private OfflineEntitySyncMode querySyncMode;
            private OfflineEntitySyncMode usedEntitySyncMode;

            public OfflineWidgetVisitor(
                IUsagesProvider usagesProvider,
                OfflineEntitySyncMode querySyncMode,
                OfflineEntitySyncMode usedEntitySyncMode)
            {
                this.usagesProvider = usagesProvider;
                this.querySyncMode = querySyncMode;
                this.usedEntitySyncMode = usedEntitySyncMode;
                this.OfflineEntities = new Dictionary<EntityIdentifier, OfflineEntity>();
            }

            /// <summary>
            /// Maps each entity to the single OfflineEntity chosen for it. Collect reads this map
            /// after all roles have been visited.
            /// </summary>
            public IDictionary<EntityIdentifier, OfflineEntity> OfflineEntities { get; }

            protected override bool ShouldProcess(IDocumentObject obj)
            {
                // Microflows are not processed, so actions that appear only inside microflows add
                // nothing to the result.
                if (obj is Microflow)
                {
                    return false;
                }

                return base.ShouldProcess(obj);
            }

            protected override void Process(IDocumentObject obj, Trace trace)
            {
                // Postprocessing runs on each visited object before its data source, paths or
                // actions are read below.
                if (obj is IPostprocess postprocess)
                {
                    postprocess.Postprocess();
                }

                // Only the first matching branch of this chain applies to a given object. A data
                // source container with a data source is therefore never also checked as an
                // attribute path, widget property or action.
                if (obj is IDataSourceContainer
                    dataSourceContainer && dataSourceContainer.DataSource != null)
                {
                    DataSource dataSource = dataSourceContainer.DataSource;

                    // A data view whose entity path has no steps names its entity directly, so
                    // that entity counts as used rather than queried. A null EntityPath makes this
                    // test false, and such a data source falls through to the EntityPathSource
                    // check instead.
                    if (dataSource is DataViewSource
                        dataView && dataView.EntityPath?.HasSteps == false)
                    {
                        AddUsedEntity(dataView.EntityId?.Resolve<IEntity>(obj));
                    }
                    else if (dataSource is EntityPathSource
                        entityPathSource)
                    {
                        AddQueriedEntity(entityPathSource.EntityPath, obj);

                        // When an XPath constraint is present, every entity that the constraint
                        // references also counts as queried, each as a single-step root path.
                        if (entityPathSource is
                            IXPathSourceBase
                            xPathSource && xPathSource.XPathConstraint != null)
                        {
                            usagesProvider.GetUsedIdentifiersOfType<EntityIdentifier>(xPathSource)
                                .ForEach(entityId =>
                                {
                                    AddQueriedEntity(new RootEntityPath(entityId), obj);
                                });
                        }
                    }
                }
                else if (obj is IHaveAttributePath
                    hasAttributePath && hasAttributePath.AttributePath?.HasSteps == true)
                {
                    AddQueriedEntity(hasAttributePath.AttributePath.EntityPath, obj);
                }
                else if (obj is WidgetProperty
                    widgetProperty && widgetProperty.Value.EntityPath != null)
                {
                    AddQueriedEntity(widgetProperty.Value.EntityPath, obj);
                }
                else if (obj is CreateObjectClientAction createObjectAction)
                {
                    AddUsedEntity(createObjectAction.EntityRef?.DestinationEntityId?.Resolve<IEntity>(obj));
                }
                else if (obj is GridNewButton gridNewButton)
                {
                    AddUsedEntity(gridNewButton.EntityId?.Resolve<IEntity>(obj));
                }
                else if (obj is CreateChangeAction createTaskAction)
                {
                    AddUsedEntity(createTaskAction.EntityId?.Resolve<IEntity>(obj));
                }
                else if (obj is RetrieveAction retrieveAction
                    && retrieveAction.RetrieveSource is DatabaseRetrieveSource
                    databaseRetrieveSource)
                {
                    // A database retrieve marks every entity identifier the usages provider
                    // reports for its source as queried.
                    usagesProvider.GetUsedIdentifiersOfType<EntityIdentifier>(databaseRetrieveSource)
                        .ForEach(entityId =>
                        {
                            AddQueriedEntity(new RootEntityPath(entityId), obj);
                        });
                }
                else if (obj is RetrieveAction queryMicroflowAction
                    && queryMicroflowAction.RetrieveSource is AssociationRetrieveSource
                    associationRetrieveSource)
                {
                    // An association whose identifier does not resolve is skipped silently.
                    var association =
                        associationRetrieveSource.AssociationId.Resolve<IAssociation>(queryMicroflowAction);

                    if (association != null)
                    {
                        var returnDataType = queryMicroflowAction.VariableDataType;

                        if (returnDataType.EntityId != null)
                        {
                            // Builds a two-step path from the association and the returned entity.
                            // For example, association X returning entity Y gives "X/Y", so both
                            // the association's entities and Y are considered below.
                            var path = EntityPath.FromString($"{association.Identifier}/{returnDataType.EntityId}");
                            AddQueriedEntity(path, obj);
                        }
                    }
                }
                else if (obj is Nanoflow
                    nanoflow)
                {
                    // find usages of all objects/list found within the entire nanoflow
                    nanoflow.GetAllExpressions() // all expressions within the nanoflow
                        .SelectMany(exprCall => exprCall.Item2.GetAllExprs<VariableExpr>().Select(variableExpr => (exprCall, variableExpr))) //return all variables there
                        .Select(b => (b.exprCall, b.variableExpr, traversedPath: b.variableExpr.FindTraversedAssociations(b.exprCall.Item2.Context).Select(x => $"{x.Item2}/{x.Item3}").Separated("/"))) // In each expression find if any association of this variable is traversed
                        .Where(b => !string.IsNullOrEmpty(b.traversedPath))
                        .Select(b => EntityPath.FromString(b.traversedPath))
                        .ForEach(path => AddQueriedEntity(path, obj));
                }
                else if (obj is JavaScriptActionCallAction jsActionCallAction &&
                    jsActionCallAction.Action.ReturnType.ToDataType() is DataType actionReturnDataType &&
                    actionReturnDataType.IsObjectOrList)
                {
                    // Reached only when the action returns an object or a list. The entity of that
                    // return type is recorded as used.
                    AddUsedEntity(
                        jsActionCallAction.Action.ReturnType.ToDataType().EntityId.Resolve<IEntity>(obj)
                    );
                }
                else if (obj is ClearFromClientAction
                    clearFromClientAction)
                {
                    AddUsedEntity(clearFromClientAction.Entity);
                }

                // Traversal continues into child objects after this object's own entities have
                // been recorded.
                base.Process(obj, trace);
            }

            /// <summary>
            /// Expands every identifier on the path into all the identifiers it contains and keeps
            /// only entity identifiers. Entities that fail to resolve or are not persistable are
            /// dropped. A null path adds nothing.
            /// </summary>
            private void AddQueriedEntity(EntityPath path, IHasContext context)
            {
                (path?.Identifiers ?? Array.Empty<IIdentifier>())
                    .SelectMany(id => id.GetAllIdentifiers())
                    .OfType<EntityIdentifier>()
                    .Distinct()
                    .Where(e => e.Resolve<IEntity>(context)?.Persistable ?? false)
                    .ForEach(entityId =>
                    {
                        // An existing entry with any other mode is replaced, so a queried entity
                        // ends with the query mode even if it was first recorded as used.
                        if (!OfflineEntities.TryGetValue(entityId, out OfflineEntity offlineEntity) || offlineEntity.SyncMode != this.querySyncMode)
                        {
                            this.OfflineEntities[entityId] = new OfflineEntity(entityId, querySyncMode);
                        }
                    });
            }

            private void AddUsedEntity(IEntity entity)
            {
                // Used entities are added only when absent, so they never replace a query-mode
                // entry; null and non-persistable entities are ignored.
                if (entity != null && entity.Persistable
                    && !this.OfflineEntities.ContainsKey(entity.Identifier))
                {
                    this.OfflineEntities[entity.Identifier] = new OfflineEntity(entity.Identifier, usedEntitySyncMode);
                }
            }
        }
    }
}
