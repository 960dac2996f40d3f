/*
 * Defines a line break widget in document templates. It has no properties and contains no drop
 * zones. Its height comes only from a Windows theme icon and is cached for GetHeight.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DocumentTemplates.Properties;
using System.Drawing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "LineBreak", SdkName = "DocumentTemplates$LineBreak")]
    [UIName("Line break")]
    public sealed class MxLineBreak : Widget
    {
        private int widgetHeight = 0;

        public MxLineBreak(IWidgetContainer container) : base(container)
        {
        }

        protected override string GetNamePrefix()
        {
            return "lineBreak";
        }

        /// <summary>
        /// Ignores graphics and width; the result depends only on the icon, and it is stored so
        /// GetHeight can return it.
        /// </summary>
        internal override int ComputeHeight(Graphics graphics, int width)
        {
            widgetHeight = MxLineBreak.img.Width;
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            return Enumerable.Empty<IDropZone>();
        }
        
        /// <summary>
        /// Windows-only theme icon that ComputeHeight reads on every call.
        /// </summary>
        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        internal static Image img
        {
            get
            {
                return Zenranix.Modeler.Theming.Icons.LineBreak;
            }
        }

        public override string GetHelpPageName()
        {
            return "line-break-document-template";
        }
    }
}
