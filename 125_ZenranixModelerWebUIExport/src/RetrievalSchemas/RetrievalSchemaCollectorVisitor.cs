/*
 * Walks a page's document objects and gathers, for each entity widget, the entity paths its
 * content follows. Each entity widget gets a new context that is added to the trace for its
 * children, so attribute paths found below it are included in that widget's context. Objects
 * outside any widget use an empty context that drops them. The schemas are read back through
 * GetRetrievalSchemas once visiting is done.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Visitors;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.RetrievalSchemas;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    internal class RetrievalSchemaCollectorVisitor : PageVisitor
    {
        private readonly RetrievalSchemaContextProvider contextProvider = new RetrievalSchemaContextProvider();

        public IEnumerable<RetrievalSchema> GetRetrievalSchemas()
        {
            return contextProvider.GetRetrievalSchemas();
        }

        protected override void Process(IDocumentObject obj, ObjectVisitor.Trace trace)
        {
            // Data sources and grid control bars return before base processing, so nothing below
            // them is visited either.
            if (obj is DataSource ||
                obj is GridControlBar)
            {
                return;
            }

            // Uses the widget context carried on the trace; with none, includes go nowhere.
            var context = trace.LastStep<IRetrievalSchemaContext>() ?? contextProvider.Empty();

            if (obj is DynamicImageViewer dynamicImageViewer)
            {
                // Registers the viewer and links it to its parent, but returns without base
                // processing, so nothing beneath it is visited.
                contextProvider.Create(context, dynamicImageViewer);
                return;
            }
            else if (obj is EntityWidget entityWidget)
            {
                var newEntityWidgetContext = contextProvider.Create(context, entityWidget);
                // Children are visited with the new context, so their paths land on this widget
                // rather than the outer one.
                base.Process(obj, trace.With(newEntityWidgetContext));
                return;
            }
            else if (obj is WidgetProperty widgetProperty)
            {
                var value = widgetProperty.Value;
                var widgetValueType = widgetProperty.Type.ValueType;
                switch (widgetValueType.Type)
                {
                    case WidgetValueTypeEnum.AttributePath:
                        // Only attribute-path properties with no entity property count; a null
                        // attribute path or entity path is ignored.
                        if (value.AttributePath?.EntityPath != null && string.IsNullOrEmpty(widgetValueType.EntityProperty))
                        {
                            context.Include(value.AttributePath.EntityPath);
                        }
                        break;
                }
            }

            var entityWidgetAttribute = (obj as IAttributePathContainer)?.AttributePath?.EntityPath;
            if (entityWidgetAttribute != null)
            {
                context.Include(entityWidgetAttribute);
            }

            base.Process(obj, trace);
        }
    }
}
