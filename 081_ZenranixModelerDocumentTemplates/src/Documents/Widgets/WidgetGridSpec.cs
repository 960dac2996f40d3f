/*
 * Base grid spec for widgets. It holds the widget for subclasses and adds a Common group with a
 * Name text box bound to it; the entity subclasses call this first.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    internal class WidgetGridSpec<T> : DefaultGridSpec where T : Widget
    {
        protected readonly T widget;

        public WidgetGridSpec(T widget)
        {
            this.widget = widget;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var commonGrp = grp.AddGroupBox("Common");
            commonGrp.AddTextBox("Name").Get(() => widget.Name).Set(v => widget.Name = v);
        }
    }
}
