/*
 * Draws a reference selector on the page canvas and provides its properties dialog and task
 * entries. The input box is narrowed to leave square slots on the right: one for the select
 * button, and a second for a goto button when a goto page is set. Paint draws the goto button in
 * the last slot after the base drawing. Task registration adds the goto-page tasks and, for a
 * microflow source only, the data source microflow tasks.
 */
using System.Drawing;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal class ReferenceSelectorView : SelectorBaseView<ReferenceSelector>
    {
        private const int PADDING = 3;

        public ReferenceSelectorView(IFormsContainerView container, ReferenceSelector widget) : base(container, widget)
        {
        }

        protected override Rectangle InputRectangle
        {
            get
            {
                // Each slot is a square as wide as the control height plus a PADDING gap; with a
                // height of 20 and a goto page set, 2 * (20 + 3) = 46 pixels are taken off the
                // input width.
                var clearButtonWidth = (HasGotoButton ? 2 : 1) * (ControlRectangle.Height + PADDING);
                var actualValueRect = ControlRectangle;
                actualValueRect.Width -= clearButtonWidth;
                return actualValueRect;
            }
        }

        protected override Rectangle SelectButtonRectangle
        {
            get
            {
                var actualValueRect = InputRectangle;
                // With a height of 20 and a goto page set, the input ends at X+W-46, this button
                // spans X+W-43 to X+W-23, and the goto button fills X+W-20 to X+W, leaving a
                // 3-pixel gap between each.
                return new Rectangle(actualValueRect.Right + PADDING, ControlRectangle.Y, InputRectangle.Height, InputRectangle.Height);
            }
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new ReferenceSelectorForm(this);
        }

        private bool HasGotoButton
        {
            // A goto button is present only when a goto page has been chosen.
            get { return Element.GotoPageSettings.PageId != null; }
        }

        protected override Image SelectorTypeImage
        {
            get { return Resources.reference_selector; }
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);
            if (HasGotoButton)
            {
                // The goto button is a square of the control height, flush with the right edge of
                // the control rectangle.
                FormsDraw.DrawButton(graphics, new Rectangle(ControlRectangle.X + ControlRectangle.Width - ControlRectangle.Height, ControlRectangle.Y, ControlRectangle.Height, ControlRectangle.Height), new ButtonConfig
                         {
                             LeftImage = gotoImage
                         }
                );
            }
        }

        public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
        {
            base.RegisterTasks(registry, tabbedEditor, location);

            registry.RegisterCategory(Element.GotoPageConfig.PropertyName, 11f);
            PageSettingsUtil.RegisterTasks(Element.GotoPageSettings, registry, Element.GotoPageConfig);

            // Database sources register no tasks here; only a microflow source adds its data
            // source microflow tasks.
            var microflowSource = Element.SelectorSource as SelectorMicroflowSource;
            if (microflowSource != null)
            {
                registry.RegisterCategory(microflowSource.DataSourceMicroflowConfig.PropertyName, 20f);
                MicroflowSettingsUtil.RegisterTasks(microflowSource.DataSourceMicroflowSettings, registry, microflowSource.DataSourceMicroflowConfig, "data source");
            }
        }

        /// <summary>
        /// A single image shared by every view instance.
        /// </summary>
        private static readonly Image gotoImage = Resources.jump;
    }
}
