/*
 * Builds and keeps one retrieval query per export ID of a page data source. Each query holds an
 * XPath, a microflow or an entity path, the parameters it needs, the attributes and associations
 * it uses, and, when security is on, the user roles allowed to run it. Queries sit in a concurrent
 * dictionary keyed by export ID. Registering the same source again reuses the stored query and its
 * short ID and overwrites its fields. The dictionary is emptied on Clear and whenever the project
 * closes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using AssociationSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.AssociationSource;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.RetrievalSchemas;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    [Service]
    internal class RetrievalQueriesRegistry : IRetrievalQueriesRegistry
    {
        private readonly IDatabaseConstraintExporter databaseConstraintExporter;
        private readonly IRetrievalSchemaCollector schemaCollector;
        private readonly ConcurrentDictionary<string, RetrievalQuery> queries = new ConcurrentDictionary<string, RetrievalQuery>();

        public RetrievalQueriesRegistry(IDatabaseConstraintExporter databaseConstraintExporter, IRetrievalSchemaCollector schemaCollector, IProjectManager projectManager)
        {
            this.databaseConstraintExporter = databaseConstraintExporter;
            this.schemaCollector = schemaCollector;
            // Drops every query when the project closes, so none carry over into the next project.
            projectManager.ProjectClosed += (_, __) => queries.Clear();
        }

        public IEnumerable<RetrievalQuery> Queries => queries.Values;

        public void Clear()
        {
            queries.Clear();
        }

        /// <summary>
        /// Returns the query's short ID rather than the export ID.
        /// </summary>
        public string Register(DataSource source, IExportContext context)
        {
            var exportId = context.GetExportID(source);
            // Only the first registration for an export ID creates a query with a new short
            // identifier. Later calls get the stored one, so the returned ID stays the same for
            // that export ID.
            var retrievalQuery = queries.GetOrAdd(exportId, _ => new RetrievalQuery(null, StringUtil.CreateShortIdentifier()));
            // PageName comes from the form being exported, while WidgetName is built from the form
            // that directly contains the source, so the two can differ.
            retrievalQuery.PageName = context.ExportingForm.Identifier.FullName;
            retrievalQuery.WidgetName = source.GetForm().Identifier.FullName + "." + source.FindContaining<IWidget>().Name;
            var schema = schemaCollector.CollectSchema(source.Container);
            retrievalQuery.UsedAssociations = schema.Associations.ToList();
            retrievalQuery.UsedAttributes = schema.Attributes.ToList();
            var projectSecurity = source.GetProject().Security;
            // With CheckNothing, AllowedUserRoleIds is not touched. It stays unset on a new query
            // and keeps any earlier value on a re-registration.
            if (projectSecurity.SecurityLevel != SecurityLevel.CheckNothing)
            {
                // Gathers the allowed-role sets of every conditionally visible element the context
                // finds around the source, skipping elements without settings or without a role
                // restriction.
                var aggregateRolesOfNestedVisibilitySettings = context.FindAllContaining<IConditionallyVisible>(source).SelectNotNull(w => w.ConditionalVisibilitySettings).SelectNotNull(w => w.GetWidgetAllowedRoles());
                // Starts from all project user roles and intersects them with each widget's set.
                // With project roles {A,B,C}, an outer widget allowing {A,B} and an inner one
                // allowing {B,C}, the result is {B}. With no restrictions, every project role is
                // allowed.
                var allowedUserRoleIds = aggregateRolesOfNestedVisibilitySettings.Aggregate(
                    projectSecurity.UserRoles.Select(r => r.Identifier),
                    (aggregateRoles, widgetRoles) => aggregateRoles.Intersect(widgetRoles)
                );
                retrievalQuery.AllowedUserRoleIds = allowedUserRoleIds.ToArray();
            }
            // Each source kind fills either XPath, MicroflowId or EntityPath, plus Parameters. Any
            // other kind throws.
            switch (source)
            {
                // The modeller's XPath constraint is appended directly after the entity path.
                // CurrentObject is added when the path has steps or the constraint uses the
                // current-object token.
                case ListViewXPathSource xpath:
                    retrievalQuery.XPath = ToXPath(xpath) + xpath.XPathConstraint;
                    retrievalQuery.Parameters = GetCurrentObjectParameterIfNeeded(xpath, xpath.XPathConstraint);
                    break;
                case CustomWidgetXPathSource xpath:
                    retrievalQuery.XPath = ToXPath(xpath) + xpath.XPathConstraint;
                    retrievalQuery.Parameters = GetCurrentObjectParameterIfNeeded(xpath, xpath.XPathConstraint);
                    break;
                // Database constraints are exported to a bracketed predicate. They are not checked
                // for the current-object token, so the parameter depends only on the entity path.
                case DatabaseSourceBase database:
                    retrievalQuery.XPath = ToXPath(database) + databaseConstraintExporter.GenerateXPath(database.DatabaseConstraints);
                    retrievalQuery.Parameters = GetCurrentObjectParameterIfNeeded(database);
                    break;
                // One query parameter per microflow parameter, keeping its name and its type in
                // storage form.
                case MicroflowSource microflow:
                    var microflowId = microflow.MicroflowSettings.MicroflowId;
                    retrievalQuery.MicroflowId = microflowId;
                    retrievalQuery.Parameters = microflowId.Resolve(microflow).GetParameters().Select(p => new RetrievalQueryParameter(null)
                                                                                                      {
                                                                                                          Name = p.Name,
                                                                                                          Type = p.Type.ToStorage()
                                                                                                      }).ToList();
                    break;
                // A listen source always needs the listened-to entity as CurrentObject.
                case ListenTargetSource listen:
                    retrievalQuery.EntityPath = listen.EntityId.ToString();
                    retrievalQuery.Parameters = new List<RetrievalQueryParameter>
                    {
                        GetCurrentObjectParameter(listen.Entity)
                    };
                    break;
                case AssociationSource association:
                    retrievalQuery.EntityPath = association.EntityPath.ToString();
                    retrievalQuery.Parameters = GetCurrentObjectParameterIfNeeded(association);
                    break;
                case DataViewSource dataView:
                    retrievalQuery.EntityPath = dataView.EntityPath.ToString();
                    retrievalQuery.Parameters = GetCurrentObjectParameterIfNeeded(dataView);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return retrievalQuery.QueryId;
        }

        /// <summary>
        /// Produces "//Entity" and, when the path has steps, a predicate tying the path back to the
        /// current object. For enclosing entity E0 and steps (A1,E1),(A2,E2), the sequence
        /// E0,A1,E1,A2,E2 reversed is E2,A2,E1,A1,E0. Skip(1) removes E2 and SkipLast trims the
        /// enclosing entity, giving [A2/E1/A1='[%CurrentObject%]'].
        /// </summary>
        private static string ToXPath(EntityPathSource source)
        {
            var entityPath = "";
            if (source.EntityPath.HasSteps) {
                var steps = source.EntityPath.Steps
                                   .SelectMany(s => new[]{ s.AssociationId.FullName, s.EntityId.FullName })
                                   .Prepend(source.Container.FindEnclosingEntity().FullName);
                entityPath = "[" + steps.Reverse().Skip(1).SkipLast().Separated("/") + "='[%CurrentObject%]']";
            }
            return "//" + source.EntityId.FullName + entityPath;
        }

        /// <summary>
        /// The &amp;&amp; binds tighter than ||, so a null constraint only matters when the path
        /// has no steps. A path with steps always needs CurrentObject, because ToXPath compares
        /// against it.
        /// </summary>
        private static IList<RetrievalQueryParameter> GetCurrentObjectParameterIfNeeded(EntityPathSource entityPathSource, XPathConstraints.XPathConstraint xpathConstraint = null)
        {
            if (entityPathSource.EntityPath.HasSteps ||
                xpathConstraint != null && xpathConstraint.UsesRuntimeToken(RuntimeTokens.CURRENT_OBJECT_TOKEN))
            {
                // The parameter is typed by the enclosing entity, which is the entity the path
                // starts from.
                return new List<RetrievalQueryParameter>
                {
                    GetCurrentObjectParameter(entityPathSource.Container.FindEnclosingEntity())
                };
            }
            
            return new List<RetrievalQueryParameter>();
        }

        /// <summary>
        /// The name must match the CurrentObject placeholder used in the generated XPath.
        /// </summary>
        private static RetrievalQueryParameter GetCurrentObjectParameter(IEntity entity)
        {
            return new RetrievalQueryParameter(null)
            {
                Name = "CurrentObject",
                Type = DataType.Object(entity).ToStorage()
            };
        }
    }
}
