/*
 * Builds the property controls for a dynamic image viewer widget. The inherited Common and Data
 * source groups come first, then an Appearance group binding the default image, the thumbnail
 * flag, the width and the height to the widget.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    internal class DynamicImageViewerForm : EntityWidgetGridSpec<DynamicImageViewer>
    {
        internal DynamicImageViewerForm(DynamicImageViewer widget) : base(widget) {}

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);
            CollectAppearanceControls(grp);
        }

        private void CollectAppearanceControls(IGroup grp)
        {
            var appearance = grp.AddGroupBox("Appearance");
            appearance.AddIdentifierSelector<ImageIdentifier, MxImage>(widget, "Default image", image => CommonSelectors.SelectImage(widget, image)).Get(() => widget.ImageId).Set(v => widget.ImageId = v);
            appearance.AddCheckBox("Use thumbnail").Get(() => widget.UseThumbnail).Set(v => widget.UseThumbnail = v);
            // Width and height run from 1 up to int.MaxValue in steps of 1, so zero or negative
            // sizes can't be entered.
            appearance.AddNumericUpDown("Width",  1, int.MaxValue, 1).Get(() => widget.Width).Set(v => widget.Width = v);
            appearance.AddNumericUpDown("Height", 1, int.MaxValue, 1).Get(() => widget.Height).Set(v => widget.Height = v);
        }
    }
}
