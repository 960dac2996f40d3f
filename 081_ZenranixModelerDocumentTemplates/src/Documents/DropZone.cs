/*
 * Base for an area inside a document-template element that holds at most one widget in an
 * undo-aware field and makes itself that widget's container. Drag-and-drop and paste share one
 * path: CanPaste reuses Accepts, which requires a widget, an empty area and a widget type listed
 * by the subclass, and both Drop overloads and Paste end in Drop(object). Layout, hit testing,
 * problem checks, style cascading and widget iteration are forwarded to the held widget.
 * ComputeHeight adds the shared Padding around the widget and keeps the inner height in
 * widgetHeight.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    [SelectableElement]
    public abstract class DropZone<TContainer> : DocumentObject<TContainer>, IDropZone, IBox
        where TContainer : class, IDocumentObject
    {
        private readonly UndoAware<Widget> _widget;

        [Browsable(false)]
        public Rectangle Rectangle { get; set; }

        protected virtual int MinimumHeight
        {
            get { return DpiUtil.DpiAware(20); }
        }

        [ModelProperty("Widget", RetentionType.Qualified, SdkName = "widget", Optional = true)]
        public Widget Widget
        {
            get { return _widget.Value; }
            // Setting the widget also points the widget back at this zone, so a widget dropped
            // here knows its container; assigning null just empties the area.
            set
            {
                _widget.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        /// <summary>
        /// Inner height from the last ComputeHeight call, without padding and never below
        /// MinimumHeight.
        /// </summary>
        internal int widgetHeight;

        protected DropZone(TContainer container)
            : base(container)
        {
            _widget = new UndoAware<Widget>(this, null);
        }

        public abstract Type[] GetAcceptedTypes();

        /// <summary>
        /// Checks run in order, so a non-widget is rejected before occupancy is looked at. The type
        /// test uses exact equality, so a subclass of an accepted type is refused unless it is
        /// listed too.
        /// </summary>
        public virtual Result Accepts(object obj)
        {
            if (!(obj is Widget))
            {
                return Result.Failure((LocalizableString)"Only widgets allowed here.");
            }
            else if (Widget != null)
            {
                return Result.Failure((LocalizableString)"Area is not empty.");
            }
            else
            {
                foreach (Type type in GetAcceptedTypes())
                {
                    if (obj.GetType() == type)
                    {
                        return Result.Success();
                    }
                }
            }
            return Result.Failure((LocalizableString)"Widget type is not allowed here.");
        }

        /// <summary>
        /// Does not call Accepts itself; a non-widget is ignored, and a widget replaces any
        /// existing one.
        /// </summary>
        public virtual void Drop(object obj)
        {
            if (obj is Widget widget)
            {
                Widget = widget;
            }
        }

        /// <summary>
        /// The drop location is ignored, as for Paste: an area holds a single widget.
        /// </summary>
        public void Drop(object obj, Point location)
        {
            Drop(obj);
        }

        public Result CanPaste(object obj)
        {
            return Accepts(obj);
        }

        public void Paste(object obj, Point location)
        {
            Drop(obj);
        }

        public abstract Widget ContainingWidget { get; }

        internal void ForEachWidgetDo(Action<Widget> code)
        {
            if (Widget != null)
            {
                Widget.ForEachWidgetDo(code);
            }
        }

        /// <summary>
        /// A point outside the widget's rectangle returns this zone even if the point also lies
        /// outside the zone.
        /// </summary>
        internal IBox FindBox(Point point)
        {
            if (Widget != null && Widget.Rectangle.Contains(point))
            {
                return Widget.FindBox(point);
            }
            else
            {
                return this;
            }
        }

        /// <summary>
        /// The widget is laid out in the width minus padding on both sides. Assuming Padding 5 and
        /// MinimumHeight 20, a widget of height 12 gives widgetHeight max(12, 20) = 20 and a
        /// returned height of 30.
        /// </summary>
        internal int ComputeHeight(Graphics graphics, int width)
        {
            widgetHeight = 0;
            if (Widget != null)
            {
                widgetHeight = Widget.ComputeHeight(graphics, width - DropZone.Padding * 2);
            }
            widgetHeight = Math.Max(widgetHeight, MinimumHeight);
            return widgetHeight + DropZone.Padding * 2;
        }

        internal virtual void Check(IProblems problems)
        {
            if (Widget != null)
            {
                Widget.Check(problems);
            }
        }

        /// <summary>
        /// Only when the zone itself has styling does its style take the context style and become
        /// what the widget inherits; otherwise the context style passes straight through.
        /// </summary>
        public void CascadeStyle(MxStyle contextStyle)
        {
            MxStyle style = contextStyle;
            IHasStyling widgetHasStyling = this as IHasStyling;
            if (widgetHasStyling != null)
            {
                widgetHasStyling.Style.Cascade(contextStyle);
                style = widgetHasStyling.Style;
            }

            Widget?.CascadeStyle(style);
        }
    }

    public static class DropZone
    {
        /// <summary>
        /// Shared by every DropZone&lt;TContainer&gt;, whatever the container type, and applied on
        /// each side of the widget.
        /// </summary>
        public static readonly int Padding = DpiUtil.DpiAware(5);
    }
}
