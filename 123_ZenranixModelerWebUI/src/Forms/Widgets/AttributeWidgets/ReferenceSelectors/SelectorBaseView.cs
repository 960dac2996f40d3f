/*
 * Abstract designer view shared by the selector widgets. It sizes the control to one text box high
 * across the full width offered. It then paints an input box showing the attribute path, a type
 * icon inside that box's right edge, and a select button whose image follows UseFormToSelect.
 * Subclasses supply the input and button rectangles and the icon. Dropping a page sets the select
 * page, and the context menu gets select-page tasks plus an events category with on-change
 * microflow tasks.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    internal abstract class SelectorBaseView<TWidget> : AttributeWidgetView<TWidget>
        where TWidget : SelectorBase
    {
        private const string EVENT_CATEGORY = "event";

        /// <summary>
        /// These images are static, so one instance is shared by all selector views.
        /// </summary>
        private static readonly Image referenceSelectorButtonImage = Resources.referenceSelectorButton;
        private static readonly Image dropDownImage = Resources.dropDownButton;

        protected abstract Rectangle InputRectangle { get; }

        protected abstract Rectangle SelectButtonRectangle { get; }

        protected abstract Image SelectorTypeImage { get; }

        protected SelectorBaseView(IFormsContainerView container, TWidget widget)
            : base(container, widget)
        { }

        protected override Size CalculateControlSize(Graphics graphics, int maxWidth)
        {
            // Width is always maxWidth, so the selector stretches across the space it is given.
            return new Size(maxWidth, FormsDraw.ComputeTextBoxHeight(graphics));
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);

            FormsDraw.DrawTextBox(graphics, this.InputRectangle, Element.AttributePath, Element.EditableInherited);

            // The icon sits 3 px in from the input's right edge and 2 px below its top. For
            // example, with the input's right edge at 177 and an icon 16 wide, it is drawn at x =
            // 158.
            graphics.DrawImage(this.SelectorTypeImage, InputRectangle.Right - SelectorTypeImage.Width - 3, InputRectangle.Top + 2);

            // Draw select button
            var buttonConfig = new ButtonConfig()
            {
                Editable = Element.EditableInherited,
                LeftImage = Element.UseFormToSelect ? referenceSelectorButtonImage : dropDownImage
            };
            // Page-based selection shows the reference selector button; drop-down selection shows
            // the drop-down arrow.
            FormsDraw.DrawButton(graphics, this.SelectButtonRectangle, buttonConfig);
        }

        public override Result Accepts(object obj)
        {
            // Pages are accepted on top of the base rules, so Drop can receive them.
            if (obj is Page)
                return Result.Success();
            return base.Accepts(obj);
        }

        public override void Drop(object obj, Point location)
        {
            if (obj is Page)
            {
                // Any select page already set is overwritten by the dropped page's identifier.
                Element.SelectPageSettings.PageId = ((Page) obj).Identifier;
            }
            else
            {
                base.Drop(obj, location);
            }
        }

        public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
        {
            // Base tasks are registered first, then select-page tasks, then events.
            base.RegisterTasks(registry, tabbedEditor, location);
            RegisterSelectPage(registry);
            RegisterEvents(registry);
        }

        private void RegisterEvents(TaskRegistry registry)
        {
            // The category is registered before the "Events" menu is created in it.
            registry.RegisterCategory(EVENT_CATEGORY, 25);
            var eventMenu = registry.RegisterMenu(EVENT_CATEGORY, "Events");
            MicroflowSettingss.MicroflowSettingsUtil.RegisterTasks(Element.OnChangeMicroflowSettings, eventMenu, Element.OnChangeMicroflowConfig, "on-change");
        }

        private void RegisterSelectPage(TaskRegistry registry)
        {
            PageSettingss.PageSettingsUtil.RegisterTasks(Element.SelectPageSettings, registry, Element.SelectPageConfig);
        }
    }
}
