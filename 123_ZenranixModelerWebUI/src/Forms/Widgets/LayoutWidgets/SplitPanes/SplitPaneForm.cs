/*
 * Properties panel shared by both split pane kinds: it binds splitter position, animated resize
 * and height to the pane, each with its SplitPane default, then appends the base widget controls.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    internal class SplitPaneForm<TSplitPane, TSplitPaneView> : WidgetForm<TSplitPane, TSplitPaneView>
        where TSplitPane : SplitPane
        where TSplitPaneView : SplitPaneView<TSplitPane>
    {
        /// <summary>
        /// Protected, so only the horizontal and vertical forms create it.
        /// </summary>
        protected SplitPaneForm(TSplitPaneView obj) : base(obj)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            // Position runs from 1 to 100, so the views' second weight, 100 - Position, runs from
            // 99 down to 0.
            group.AddNumericUpDown("Splitter position", 1, 100, 1)
                .Get(() => Element.Position)
                .Set(v => Element.Position = v)
                .DefaultValue(SplitPane.DEFAULT_POSITION);

            group.AddRadioButtonsBool("Animated resize", "Yes", "No")
                .Get(() => Element.AnimatedResize)
                .Set(v => Element.AnimatedResize = v)
                .DefaultValue(SplitPane.DEFAULT_ANIMATED_RESIZE);

            group.AddNumericUpDown("Height", 1, int.MaxValue, 1)
                .Get(() => Element.Height)
                .Set(v => Element.Height = v)
                .DefaultValue(SplitPane.DEFAULT_HEIGHT); // #7005 don't add default property

            base.CollectGeneralControls(group);
        }
    }
}
