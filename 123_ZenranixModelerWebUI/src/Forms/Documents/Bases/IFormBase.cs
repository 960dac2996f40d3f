/*
 * Declares a named document that contains widgets and has a canvas size and web and native export
 * flags. It lists widgets unsupported in the modern client, maps such a collection to unique names
 * and tests a non-null widget as a listen target.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases {
    public interface IFormBase : INamedDocument, IWidgetContainer {
        int CanvasWidth { get; set; }
        int CanvasHeight { get; }

        bool IsWebExported { get; }
        bool IsNativeExported { get; }

        IReadOnlyCollection<IWidget> GetUnsupportedWidgetsInModernClient();

        List<string> GetUnsupportedWidgetsUniqueNames(IReadOnlyCollection<IWidget> widgets);

        bool IsListenTarget([NotNull] Widget widget);
    }
}
