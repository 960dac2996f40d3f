/*
 * Replaces legacy database-constrained data sources with XPath-based ones. For each object
 * carrying database constraints, the constraints are rendered as XPath text, parsed, and attached
 * to a new source on the same container. The new source keeps the entity path, sort bar and, where
 * present, search settings and source variable. Touched documents are collected in a set, and
 * their identifiers are fixed once each after all sources are converted.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Conversions.ConversionHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class DatabaseDataSourceRemovalConversion : OneTimeConversionBase
    {
        public override string Name { get { return "DatabaseDataSourceRemovalConversion"; } }

        public override void Convert(IProject project)
        {
            // A set is used so that a document holding several converted sources gets FixIDs only
            // once.
            var documentsToFix = new HashSet<IStorageObject>();
            project.GetAllStorageObjects<IHaveDatabaseConstraints>()
                .ForEach(s => ConvertDatabaseIntoXPath(s, documentsToFix));

            foreach (var document in documentsToFix)
            {
                FixIDs(document);
            }
        }

        private void ConvertDatabaseIntoXPath(IHaveDatabaseConstraints databaseSource, HashSet<IStorageObject> visitedDocuments)
        {
            // The constraints are exported to an XPath string and then parsed back into a
            // constraint object, which is shared by whichever new source is built below.
            var constraint = XPathConstraint.FromString(
                DatabaseConstraintExporter.GenerateXPath(databaseSource.DatabaseConstraints)
            );

            switch (databaseSource)
            {
                case OldDatabaseSourceBase source:
                    var entityPath = source.EntityPath;
                    // Grid and list view sources also carry over Search. The custom widget source
                    // receives entityPath?.ToRef(), which is null when the path is null, and gets
                    // no Search. Any other OldDatabaseSourceBase subtype throws
                    // NotSupportedException, which ends the conversion.
                    SortableEntityPathSource dataSource =
                        source is OldGridDatabaseSource gridSource ? new GridXPathSource(gridSource.Container, entityPath) { XPathConstraint = constraint, Search = gridSource.Search } :
                        source is OldListViewDatabaseSource listViewSource ? new ListViewXPathSource(listViewSource.Container, entityPath) { XPathConstraint = constraint, Search = listViewSource.Search } :
                        source is OldCustomWidgetDatabaseSource customWidgetSource ? new CustomWidgetXPathSource(customWidgetSource.Container, entityPath?.ToRef()) { XPathConstraint = constraint } :
                        throw new NotSupportedException();

                    // These settings exist on the common base type, so they are copied once after
                    // the concrete source is chosen.
                    dataSource.SourceVariable = source.SourceVariableStorage;
                    dataSource.SortBar = source.SortBar;
                    source.Container.DataSource = dataSource;
                    break;
                // Selector sources keep only the constraint and sort bar; no entity path or source
                // variable is copied.
                case OldSelectorDatabaseSource source:
                    source.Container.SelectorSource = new SelectorDatabaseSource(source.Container) { XPathConstraint = constraint, SortBar = source.SortBar };
                    break;
            }

            // An object matching neither case is left unchanged, but its document is still added
            // and later gets FixIDs.
            visitedDocuments.Add(databaseSource.GetDocument());
        }
    }
}
