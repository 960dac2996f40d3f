/*
 * Exports a plugin widget list value as a single OfflineObjectListProperty object built from an
 * entity path, database constraints and sort items. Write puts in the path's endpoint entity and
 * the constraints, then an association reference and scope only for a path with steps, then a sort
 * array only when sort items exist.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.ListValues
{
    internal class OfflineObjectListValue : ObjectListValue
    {
        private readonly IList<DatabaseConstraint> databaseConstraints;
        private readonly IEnumerable<ObjectListSortItem> sortItems;
        private readonly EntityPath path;

        public OfflineObjectListValue(
            IDocumentObject container,
            EntityPath path,
            IList<DatabaseConstraint> databaseConstraints,
            IEnumerable<ObjectListSortItem> sortItems,
            int defaultAmount = 0,
            int refreshTime = 0
        ) : base(container, defaultAmount, refreshTime)
        {
            this.path = path;
            this.databaseConstraints = databaseConstraints;
            this.sortItems = sortItems;
        }

        public override void Write(IJsWriter writer, IExportContext context)
        {
            writer.WriteProperty("OfflineObjectListProperty", paramWriter =>
            {
                WriteObjectListProperties(path.EndPointId, paramWriter);
                DatabaseConstraintHelpers.WriteOfflineDatabaseConstraints(paramWriter.JsonProperty("constraints"), databaseConstraints);
                // Only a path with steps adds reference and scope; Single throws unless there is
                // exactly one step.
                if (path is StepsEntityPath steps)
                {
                    paramWriter.Property("reference").WriteValue(steps.Steps.Single().AssociationId.ToString());
                    paramWriter.Property("scope").WriteValue(this.GetWidgetScope(context));
                }

                // An empty sort list leaves out the sort property entirely.
                if (sortItems.Any())
                {
                    paramWriter.Property("sort").WriteArray(aw =>
                    {
                        sortItems.ForEach(sortItem =>
                        {
                            // Each item becomes a two-element array. Example: ascending on Name
                            // gives ["Name", "asc"]; any other direction writes "desc".
                            aw.Element().WriteArray(ew =>
                            {
                                ew.Element().WriteValue(sortItem.AttributeRef.AttributeId.Name);
                                ew.Element().WriteValue(sortItem.SortDirection == WebUI.Forms.Common.SortDirection.Ascending ? "asc" : "desc");
                            });
                        });
                    });
                }
            });
        }
    }
}
