/*
 * Holds an optional single child widget of a container in an undo-aware slot. Widget is the setter
 * to use for moves: it detaches the value from its old container, stores it, and then calls
 * PostInsertWidget. StorageWidget only stores the value and points its Container here. RemoveChild
 * and ReplaceChild act only when the given child is the held widget.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    public class MaybeWidget
    {
        private readonly UndoAware<Widget> _widget;
        private readonly IWidgetContainer container;

        public MaybeWidget(IWidgetContainer container)
        {
            this.container = container;
            _widget = new UndoAware<Widget>(this.container);
        }

        public Widget Widget
        {
            get { return StorageWidget; }
            set { SetWidget(value, w => StorageWidget = w); }
        }

        public Widget StorageWidget
        {
            get { return _widget.Value;}
            set
            {
                _widget.Value = value;
                if (value != null)
                {
                    value.Container = container;
                }
            }
        }

        public void ForEachWidgetDo(Action<Widget> action)
        {
            Widget?.ForEachWidgetDo(action);
        }

        public void Check(IProblems problems)
        {
            Widget?.Check(problems);
        }

        public void RemoveChild(IFormsElement child)
        {
            if (Widget == child)
            {
                Widget = null;
            }
        }

        public void ReplaceChild(IWidget child, IWidget replacement)
        {
            if (Widget == child)
            {
                // The cast throws if the replacement is not a Widget.
                Widget = (Widget) replacement;
            }
        }

        public static void SetWidget(Widget value, Action<Widget> setWidgetStorage)
        {
            // Detaching must come first, because storing overwrites Container and the old
            // container would then be lost.
            value?.Container?.RemoveChild(value);
            setWidgetStorage(value);
            if (value != null)
            {
                value.PostInsertWidget();
            }
        }
    }
}
