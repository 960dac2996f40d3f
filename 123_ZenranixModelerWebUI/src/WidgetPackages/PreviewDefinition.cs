// The structure preview of a pluggable widget in the page editor, written from its callers (the widget's preview script result and the preview view helpers).
using System.Collections.Generic;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// One element of a widget's structure preview; Grow is its share of the free space of the
    /// row it stands in.
    /// </summary>
    public abstract class PreviewDefinition
    {
        public double Grow { get; set; } = 1.0;
    }

    /// <summary>
    /// A text, in the widget's translation of its content.
    /// </summary>
    public sealed class TextPreviewDefinition : PreviewDefinition
    {
        public LocalizableString Content { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public string FontColor { get; set; }
        public float? FontSize { get; set; }
    }

    /// <summary>
    /// An image: inline data or an image document, or the image a widget property holds.
    /// </summary>
    public sealed class ImagePreviewDefinition : PreviewDefinition
    {
        public string Data { get; set; }
        public string Document { get; set; }
        public MxImage Property { get; set; }
        public int? Height { get; set; }
        public int? Width { get; set; }
    }

    /// <summary>
    /// Makes its child select a widget object (an item of an object list) when clicked.
    /// </summary>
    public sealed class SelectablePreviewDefinition : PreviewDefinition
    {
        public WidgetObject Object { get; set; }
        public PreviewDefinition Child { get; set; }
    }

    /// <summary>
    /// The common look of the elements that hold other elements.
    /// </summary>
    public abstract class ContainerPreviewDefinitionBase : PreviewDefinition
    {
        public bool Borders { get; set; }
        public int BorderRadius { get; set; }
        public string BackgroundColor { get; set; }
        public int Padding { get; set; }
        public float BorderWidth { get; set; } = 1f;
        public PreviewDefinition[] Children { get; set; } = new PreviewDefinition[0];
    }

    /// <summary>
    /// Children stacked one below the other.
    /// </summary>
    public sealed class ContainerPreviewDefinition : ContainerPreviewDefinitionBase
    {
    }

    /// <summary>
    /// Children side by side in one row; ColumnSize tells whether the columns keep their own
    /// width or grow.
    /// </summary>
    public sealed class RowLayoutPreviewDefinition : ContainerPreviewDefinitionBase
    {
        public ColumnSize ColumnSize { get; set; }
    }

    /// <summary>
    /// The place where the widgets of a widgets property are dropped.
    /// </summary>
    public sealed class DropZonePreviewDefinition : PreviewDefinition
    {
        public WidgetValue Property { get; set; }
        public LocalizableString Placeholder { get; set; }
        public bool ShowDataSourceHeader { get; set; } = true;
    }

    /// <summary>
    /// The data source a datasource property holds, shown above its child.
    /// </summary>
    public sealed class DataSourcePreviewDefinition : PreviewDefinition
    {
        public WidgetValue Property { get; set; }
        public PreviewDefinition Child { get; set; }
    }
}
