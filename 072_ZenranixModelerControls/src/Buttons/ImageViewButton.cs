/*
 * An ImageView that acts as a button: it swaps between a default, hover and pressed image as the
 * mouse enters, leaves, presses and releases, and it runs the given action on release.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons
{
    /// <summary>
    /// Behaves like a button, but it is an ImageView. I prefer this in most cases because it
    /// doesn't have the nasty default Button padding and formatting
    /// </summary>
    public class ImageViewButton : ImageView
    {
        private readonly Image defaultImage;
        private readonly Image hoverImage;
        private readonly Image pressedImage;
        private readonly Action execute;

        /// <summary>
        /// The action and default image are required and throw ArgumentNullException when null; a
        /// missing hover or pressed image falls back to the default image.
        /// </summary>
        public ImageViewButton(Action execute, Image defaultImage, Image hoverImage = null, Image pressedImage = null)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.defaultImage = defaultImage ?? throw new ArgumentNullException(nameof(defaultImage));
            this.hoverImage = hoverImage ?? defaultImage;
            this.pressedImage = pressedImage ?? defaultImage;

            AssignImage(defaultImage);
        }

        private void AssignImage(Image image)
        {
            // Compares references so the Image setter is only called when the picture actually
            // changes.
            if (!ReferenceEquals(Image, image))
                Image = image;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            AssignImage(hoverImage);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            AssignImage(defaultImage);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            AssignImage(pressedImage);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Restores the default image (not the hover one) and runs the action before base raises
        /// MouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            AssignImage(defaultImage);
            execute();
            base.OnMouseUp(e);
        }
    }
}
