using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Styling
{
    /// <summary>
    /// Document objects carrying their own style settings.
    /// </summary>
    public interface IHasStyling : IDocumentObject
    {
        MxStyle Style { get; set; }

        /// <summary>
        /// True for the element at the top of the styling hierarchy.
        /// </summary>
        bool IsRoot { get; }

        /// <summary>
        /// Gets a value indicating whether the widget itself has any font styling.
        /// </summary>
        bool HasFontStyling { get; }

        /// <summary>
        /// Gets a value indicating whether the widget itself has any border or background styling.
        /// 
        /// This means, if a container has a background or border styling other widgets do not necessarily have background or border styling.
        /// 
        /// If this is false, the current widget is applied a background or border specified on another not directly-enclosing widget.
        /// </summary>
        bool HasBorderAndBackgroundStyling { get; }

        /// <summary>
        /// Area around which the border is drawn.
        /// </summary>
        Rectangle GetBorderRectangle();
    }

    /// <summary>
    /// Font families available to document styles.
    /// </summary>
    public enum MxFontFamily
    {
        Courier,
        Times,
        Helvetica,
        /// <summary>
        /// Fonts of older templates that documents no longer support: FontConversion replaces them
        /// and the style form does not offer them.
        /// </summary>
        Arial,
        Tahoma
    }

    /// <summary>
    /// Horizontal text alignment options.
    /// </summary>
    public enum MxTextAlign
    {
        Left,
        Right,
        Center
    }

    /// <summary>
    /// Border line styles; None draws no border.
    /// </summary>
    public enum MxBorderStyle
    {
        None,
        Dotted,
        Dashed,
        Solid
    }
}
