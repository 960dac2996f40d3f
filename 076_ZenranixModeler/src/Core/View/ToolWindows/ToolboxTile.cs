/*
 * Draws one toolbox tool as a tile button whose size, visibility, image, icon and caption are
 * bound from a ToolboxTileViewModel data context. On each paint, DrawImage picks exactly one
 * rendering: a filled placeholder for an empty tile, the fallback icon on a circular background,
 * or the tile image scaled into the image area. ArrangeContent places the image at a fixed top
 * offset and the caption directly below it. A mouse move with the primary button held raises
 * BeginDragDrop with the tile's tool for a subscriber to start a drag.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Internationalization;
using Image = Eto.Drawing.Image;
using SizeF = Eto.Drawing.SizeF;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class ToolboxTile : CustomStateButton
    {
        private Image image;
        public int ImageOffset { get; set; }
        public int TextSideOffset { get; set; }
        public int TextHeight { get; set; }
        public Color IconCircleBackground { get; set; }
        public Size IconSize { get; set; }

        public Size IconCircleSize { get; set; }

        public Color EmptyTileColor { get; set; }

        [UsedImplicitly]
        public Image Image
        {
            get => image; 
            set => SetAndInvalidate(ref image, value);
        }

        [UsedImplicitly]
        public Image Icon { get; set; }

        [UsedImplicitly]
        public Size ImageSize { get; set; }

        [UsedImplicitly]
        public bool IconVisible { get; set; }

        [UsedImplicitly]
        public bool ImageVisible { get; set; }

        [UsedImplicitly]
        public bool IsEmpty { get; set; }

        public ToolboxTile()
        {
            // The style is applied between SuspendLayout and ResumeLayout so it lands as one
            // layout change.
            SuspendLayout();
            Style = "ToolboxTileStyle";
            ResumeLayout();

            this.BindDataContext(toolboxTile => toolboxTile.Size, (ToolboxTileViewModel vm) => vm.TileSize);
            this.BindDataContext(toolboxTile => toolboxTile.Visible, (ToolboxTileViewModel vm) => vm.IsVisible);
            this.BindDataContext(toolboxTile => toolboxTile.Image, (ToolboxTileViewModel vm) => vm.Image);
            this.BindDataContext(toolboxTile => toolboxTile.ImageSize, (ToolboxTileViewModel vm) => vm.ImageSize);
            this.BindDataContext(toolboxTile => toolboxTile.ImageVisible, (ToolboxTileViewModel vm) => vm.ImageVisible);
            this.BindDataContext(toolboxTile => toolboxTile.IsEmpty, (ToolboxTileViewModel vm) => vm.IsEmpty);
            // Converts LocalizableString to string for display; the back conversion always yields
            // null, because the tile never edits its caption.
            this.BindDataContext(toolboxTile => toolboxTile.Text, (ToolboxTileViewModel vm) => vm.Text, localizableString => (string) localizableString, _ => (LocalizableString) (string) null);
            this.BindDataContext(toolboxTile => toolboxTile.IconVisible, (ToolboxTileViewModel vm) => vm.IconVisible);
            this.BindDataContext(toolboxTile => toolboxTile.Icon, (ToolboxTileViewModel vm) => vm.Icon);
            // MouseMove fires on every move, so BeginDragDrop can be raised many times during a
            // single press.
            MouseMove += BeginDragTool;
        }

        public event EventHandler<IToolboxElement> BeginDragDrop;

        /// <summary>
        /// The image passed in by the base class is ignored; the tile draws from its own Image,
        /// Icon and IsEmpty properties.
        /// </summary>
        protected override void DrawImage(Image _, RectangleF imageRectangle, Graphics graphics)
        {
            void DrawTileImage()
            {
                // The image size is fitted into the image area with FitTo and then re-centred on
                // that area.
                var destinationRectangle = new RectangleF(((SizeF)Image.Size).FitTo(imageRectangle.Size))
                {
                    Center = imageRectangle.Center,
                };

                graphics.DrawImage(Image, destinationRectangle);
            }

            void DrawEmptyImage()
            {
                graphics.FillRectangle(EmptyTileColor, imageRectangle);
            }

            void DrawFallbackIcon()
            {
                var iconRoundArea = new GraphicsPath();
                var iconCircleBackground = RectangleF.FromCenter(imageRectangle.Center, IconCircleSize);
                iconRoundArea.AddEllipse(iconCircleBackground);

                // Clipping to the ellipse keeps both the background fill and the icon inside the
                // circle. ResetClip at the end restores the full area for drawing that follows.
                graphics.SetClip(iconRoundArea);

                graphics.FillPath(IconCircleBackground, iconRoundArea);

                var maximumIconSize = ((SizeF)Icon.Size).FitTo(IconSize);
                var iconDestinationRectangle = RectangleF.FromCenter(imageRectangle.Center, maximumIconSize);
                graphics.DrawImage(Icon, iconDestinationRectangle);

                graphics.ResetClip();
            }

            // The checks run in a fixed order: empty first, then icon, then image. The view model
            // makes IconVisible false whenever an image exists, so the icon and image never
            // compete.
            if (IsEmpty)
            {
                DrawEmptyImage();
                return;
            }

            graphics.ImageInterpolation = ImageInterpolation.High;

            if (IconVisible && Icon != null)
            {
                DrawFallbackIcon();
                return;
            }

            if (ImageVisible && Image != null)
            {
                DrawTileImage();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the pressed state before base handling when the pointer leaves the tile.
            PressedStateInner.IsActive = false;

            base.OnMouseLeave(e);
        }

        protected override (RectangleF ImageBounds, RectangleF TextBounds) ArrangeContent(RectangleF bounds, ICustomButtonStateViewModel mainState)
        {
            // The image rectangle is ImageSize wide and high, centred horizontally in the bounds,
            // with its top at ImageOffset.
            var imageBounds = new RectangleF(ImageSize)
            {
                MiddleX = bounds.MiddleX,
                Y = ImageOffset
            };
            // TextSideOffset is subtracted once per side. For example, a width of 100 with an
            // offset of 8 gives text 84 wide. The text sits TextOffset below the image's bottom
            // edge.
            var textSize = new SizeF(bounds.Width - TextSideOffset - TextSideOffset, TextHeight);

            var textBounds = new RectangleF(textSize)
            {
                MiddleX = bounds.MiddleX,
                Y = imageBounds.InnerBottom + TextOffset
            };

            return (imageBounds, textBounds);
        }

        private void BeginDragTool(object sender, MouseEventArgs e)
        {
            // Moves with no button, or with any other button or combination, do not start a drag.
            if (e.Buttons != MouseButtons.Primary)
            {
                return;
            }

            // Requires the data context to be a ToolboxTileViewModel; the event carries its Tool.
            var tool = ((ToolboxTileViewModel) DataContext).Tool;

            BeginDragDrop?.Invoke(this, tool);
        }
    }
}
