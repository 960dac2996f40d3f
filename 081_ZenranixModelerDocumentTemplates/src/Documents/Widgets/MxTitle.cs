/*
 * The title widget of a document template, with a single undo-aware caption that is saved as
 * Caption. ComputeHeight measures the caption and caches the result, and GetHeight returns that
 * cached value. GetHeight is therefore 0 until the first measure, and after a caption edit it
 * stays stale until the title is measured again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    /// <summary>
    /// Title text of a document template.
    /// </summary>
    [ModelClass("DocumentTemplates", "Title", SdkName = "DocumentTemplates$Title")]
    [UIName("Title")]
    public sealed class MxTitle : Widget, IHasCaption
    {
        private readonly UndoAware<string> _caption;
        private int widgetHeight = 0;

        public MxTitle(IWidgetContainer container) : base(container)
        {
            // A new title starts with an empty caption.
            _caption = new UndoAware<string>(this, "", false);
        }

        [ModelProperty("Caption", RetentionType.Persistent, SdkName = "caption")]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        protected override string GetNamePrefix()
        {
            return "title";
        }

        /// <summary>
        /// The caption is measured in the label's font, wrapped at the given width.
        /// </summary>
        internal override int ComputeHeight(Graphics graphics, int width)
        {
            // An empty or null caption is measured as one space, so an empty title still takes one
            // line's height. The float height is truncated, so 15.9 becomes 15.
            widgetHeight = (int) graphics.MeasureString(string.IsNullOrEmpty(Caption) ? " " : Caption, Style.GetFont(), width).Height;
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            // Gives the value from the last ComputeHeight, or 0 before any measure.
            return widgetHeight;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            // A title holds no widgets, so nothing can be dropped into it.
            return Enumerable.Empty<IDropZone>();
        }

        public override string GetHelpPageName()
        {
            return "title-document-template";
        }
    }
}
