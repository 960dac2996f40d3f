/*
 * Holds one context per entity widget and records, for each widget, the runtime path strings its
 * content follows. Create links a widget's context to its parent's when the widget's data is
 * reached through a stepped path, and every include is then repeated upward with that path
 * prefixed. GetRetrievalSchemas turns the recorded pairs into one schema per registered widget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Util;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.RetrievalSchemas;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    internal class RetrievalSchemaContextProvider
    {
        public IRetrievalSchemaContext Empty()
        {
            return new EmptyRetrievalSchemaContext();
        }

        public IRetrievalSchemaContext Create(IRetrievalSchemaContext parent,
                                              EntityWidget entityWidget)
        {
            var newContext = NewContext(entityWidget);

            // Only a data view source whose path has steps, or an image viewer source, ties the
            // widget to its parent; otherwise the new context stands alone and includes stop at
            // it.
            if (((entityWidget.DataSource as DataViewSource)?.EntityPath.HasSteps ?? false) ||
                (entityWidget.DataSource is ImageViewerSource))
            {
                // The parent first includes the path used to reach this widget's data.
                var pathToParent = ((EntityPathSource)entityWidget.DataSource).EntityPath;
                parent.Include(pathToParent);
                newContext.parent = parent;
                newContext.pathToParent = pathToParent;
            }

            return newContext;
        }

        private RetrievalSchemaContext NewContext(EntityWidget entityWidget)
        {
            entityWidgets.Add(entityWidget);
            return new RetrievalSchemaContext(this, entityWidget);
        }

        private void Record(EntityWidget container,
                            EntityPath entityPath)
        {
            // Paths without steps are not recorded.
            if (!entityPath.HasSteps)
            {
                return;
            }

            // Stored as a string starting from the widget's entity, so Distinct in
            // GetRetrievalSchemas can merge equal paths reached twice.
            var pathTranslation = EntityPath.ToRuntimeStringWithStartpoint(container.Entity, entityPath);
            followedPaths.Add(Tuple.Create(container, pathTranslation));
        }

        public IEnumerable<RetrievalSchema> GetRetrievalSchemas()
        {
            // Every registered widget yields a schema, with an empty path list if nothing was
            // recorded for it; ToArray fixes the result at call time.
            return entityWidgets.Select(ew =>
            {
                var retrievalPaths =
                    followedPaths
                        .Where(x => x.Item1 == ew)
                        .Select(x => x.Item2)
                        .Distinct();

                return RetrievalSchema.Create(ew.ID, ew.GetFriendlyId(), retrievalPaths);
            }).ToArray();
        }

        private class RetrievalSchemaContext : IRetrievalSchemaContext
        {
            private readonly RetrievalSchemaContextProvider contextProvider;
            private readonly EntityWidget container;
            [CanBeNull] public EntityPath pathToParent;
            [CanBeNull] public IRetrievalSchemaContext parent;

            public RetrievalSchemaContext(RetrievalSchemaContextProvider contextProvider,
                                          EntityWidget container)
            {
                this.contextProvider = contextProvider;
                this.container = container;
            }

            public void Include(EntityPath entityPath)
            {
                contextProvider.Record(container, entityPath);
                // Example: a grandchild includes P and records it, its parent receives
                // B.Combine(P), and the top receives A.Combine(B.Combine(P)), where B and A are
                // each level's pathToParent. A null parent ends the chain.
                parent?.Include(pathToParent.Combine(entityPath));
            }
        }

        private class EmptyRetrievalSchemaContext : IRetrievalSchemaContext
        {
            public void Include(EntityPath entityPath)
            {
            }
        }

        /// <summary>
        /// A set, so a widget passed to Create twice is listed once.
        /// </summary>
        private readonly ISet<EntityWidget> entityWidgets = new HashSet<EntityWidget>();
        /// <summary>
        /// Pairs of widget and path string; duplicates are kept here and removed per widget on
        /// output.
        /// </summary>
        private readonly IList<Tuple<EntityWidget, string>> followedPaths = new List<Tuple<EntityWidget, string>>();
    }
}
