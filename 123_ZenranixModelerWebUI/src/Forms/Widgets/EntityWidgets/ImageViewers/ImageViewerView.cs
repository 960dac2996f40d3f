/*
 * Provides the designer view of a dynamic image viewer widget. It supplies the properties form and
 * a nested content helper that paints the widget. It exposes the default image for image selection
 * and records changes to it through the undo manager. It builds the connector tree from the
 * enclosing entity's members. After the base tasks are registered, the click behavior adds its own
 * tasks.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Undo;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
    internal class DynamicImageViewerView : EntityWidgetView<DynamicImageViewer>, ICanSelectImage, IUndoManagerProvider
    {
        /// <summary>
        /// Side length of the square used when the image shows as a thumbnail.
        /// </summary>
        private const int THUMBNAIL_SIZE = 32;
        /// <summary>
        /// Gap kept between the border and the image on each side.
        /// </summary>
        private const int IMAGE_PADDING = 2;
        /// <summary>
        /// Drawn in place of the widget's image whenever no default image resolves.
        /// </summary>
        private static readonly Image previewImage = Resources.ImageViewerPreview;
        private static readonly Pen borderPen = FormsDraw.LinePen;

        public DynamicImageViewerView(IFormsContainerView container, DynamicImageViewer widget)
            : base(container, widget) { }

        protected override IViewHelper ConstructContentViewHelper()
        {
            return new Content(Element);
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new ImageViewerForm(this);
        }

        protected override Result<List<Node>> GetConnectorNodes(bool draggable)
        {
            // FindEnclosingEntity fills this through ref; the text becomes the failure message
            // when no entity is found.
            string entityPathError = "";
            var entity = Element.FindEnclosingEntity(ref entityPathError);
            if (entity != null)
            {
                // The system image entity, used below as the entity the member tree should lead
                // to.
                var imageEntity = SystemModule.ImageId.Resolve(Element);
                // Only reference associations are offered, and dragging entities is allowed only
                // when the caller asks for draggable nodes.
                var cfg = new MemberTreeConfig
                {
                    AllowedAssociationTypes = AllowedAssociationType.Reference,
                    AllowDraggingEntities = draggable,
                    ExpectedEntity = imageEntity
                };
                // The tree starts from the widget's current entity path, so members are listed
                // relative to it.
                var node = entity.GetMemberTree(Element.EntityPath, cfg);
                return Result.Success(ListUtil.New(node));
            }
            return Result.Failure<List<Node>>(entityPathError);
        }

        public IDocumentObject Context { get { return Element; } }

        public ImageIdentifier ImageId
        {
            get { return Element.DefaultImageId; }
            set
            {
                // The change goes through PropDo, which records it under the label "default
                // image".
                UndoManager.PropDo(Element, "default image", () => Element.DefaultImageId = value);
            }
        }

        public override void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, Point location)
        {
            base.RegisterTasks(registry, tabbedEditor, location);
            // Runs after the base registration, so the behavior's tasks come after the widget's
            // own.
            Element.OnClickBehavior.RegisterTasks( registry );
        }

        /// <summary>
        /// Paints the widget: a background, a border and the image below a 20-pixel band at the
        /// top.
        /// </summary>
        private class Content : EmptyViewHelper
        {
            private readonly DynamicImageViewer element;

            public Content(DynamicImageViewer element)
            {
                this.element = element;
            }

            public override void Paint(Graphics graphics)
            {
                graphics.FillRectangle(StyleSheet.dataViewBackGroundBrush, Rectangle);
                graphics.DrawRectangle(borderPen, Rectangle);
                DrawImage(graphics);
            }

            /// <summary>
            /// Keeps the base width but derives the height from the image. A thumbnail gives 20 +
            /// 32 + 2 * 2 = 56 pixels.
            /// </summary>
            public override Rectangle Rectangle
            {
                get
                {
                    return new Rectangle(
                        base.Rectangle.Location,
                        new Size(
                            base.Rectangle.Width,
                            20 + GetImageSize().Height + IMAGE_PADDING * 2));
                }
            }

            private void DrawImage(Graphics graphics)
            {
                var imageSize = GetImageSize();
                // The image starts below the 20-pixel band and is inset by the padding on the
                // left, right and top.
                var imgRect = new Rectangle(
                    Rectangle.X + IMAGE_PADDING,
                    Rectangle.Y + 20 + IMAGE_PADDING,
                    Rectangle.Width - IMAGE_PADDING * 2,
                    imageSize.Height
                );
                // The width is clamped to the room available. A 300-pixel-wide image in a
                // 200-pixel widget gets 200 - 4 = 196 and is drawn squeezed to fit.
                imgRect.Width = System.Math.Min(imageSize.Width, imgRect.Width);
                graphics.DrawImage(GetImage(), imgRect);
            }

            private Image GetImage()
            {
                var img = element.DefaultImage;
                if (img != null)
                    return img.Image;
                return previewImage;
            }

            private Size GetImageSize()
            {
                // Full-image mode uses the natural size of the resolved image, or of the preview
                // image when none is set.
                if (!element.ShowAsThumbnail)
                    return GetImage().Size;
                return new Size(THUMBNAIL_SIZE, THUMBNAIL_SIZE);
            }
        }
    }
}
