/*
 * A button with several visual states that, while hovered, pressed or focused, reserves room at
 * its right edge and draws a small link image there. ArrangeContent runs the base layout, pulls
 * the text and image rectangles left to make space, and stores where the link image goes.
 * OnBeforeDrawFinished draws the image into that stored rectangle for the same three states. The
 * mouse and focus overrides keep hover and focus together: entering the button focuses it, and
 * leaving it or losing focus clears the other highlight.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    public class AppSwitcherLinkButton : CustomStateButton
    {
        private Image? linkImage;
        private Size linkImageSize;
        private int linkImageOffset;

        /// <summary>
        /// Write-only: sets the image on every state, and repaints at once only when the button is
        /// loaded and visible.
        /// </summary>
        public Image? Image
        {
            set
            {
                ForAllStates(state => state.Image = value);

                if (Loaded && Visible)
                {
                    Invalidate();
                }
            }
        }

        public Image? LinkImage
        {
            get => linkImage;
            set => SetAndInvalidate(ref linkImage, value);
        }

        public int LinkImageOffset
        {
            get => linkImageOffset;
            set => SetAndInvalidate(ref linkImageOffset, value);
        }

        public Size LinkImageSize
        {
            get => linkImageSize;
            set => SetAndInvalidate(ref linkImageSize, value);
        }

        public AppSwitcherLinkButton()
        {
            // Keeps each title on a single line, so the space taken by the link image cannot push
            // text onto a second row.
            FormattedText.Wrap = FormattedTextWrapMode.None;
        }

        protected override void OnBeforeDrawFinished(Graphics graphics, RectangleF rect,
            ICustomButtonStateViewModel state)
        {
            if (IsExpectedState(state))
            {
                DrawLinkIcon(graphics);
            }
        }

        /// <summary>
        /// Reads the rectangle that ArrangeContent last stored; until a layout has stored one, the
        /// field holds its zero default.
        /// </summary>
        private void DrawLinkIcon(Graphics graphics)
        {
            if (LinkImage == null)
            {
                return;
            }

            graphics.DrawImage(LinkImage, linkImageRectangle);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Focusing on hover makes mouse and keyboard highlight the same button.
            Focus();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the focus state that OnMouseEnter produced, so the highlight goes away when
            // the pointer leaves.
            base.FocusStateInner.IsActive = false;
            base.OnMouseLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // When focus moves elsewhere, for example to another button, this button stops showing
            // its hover look too.
            base.HoverStateInner.IsActive = false;
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Ordinal, case-sensitive match on state ids; any other state, such as disabled, gets
        /// neither the link image nor the reserved space.
        /// </summary>
        private static bool IsExpectedState(ICustomButtonStateViewModel state)
        {
            return state.Id.Equals("Hover", StringComparison.Ordinal) ||
                   state.Id.Equals("Pressed", StringComparison.Ordinal) ||
                   state.Id.Equals("Focused", StringComparison.Ordinal);
        }

        private RectangleF linkImageRectangle;

        protected override (RectangleF textRect, RectangleF imageRect) ArrangeContent(RectangleF bounds,
            ICustomButtonStateViewModel currentState)
        {
            var (textRect, imageRect) = base.ArrangeContent(bounds, currentState);
            if (LinkImage is null || !IsExpectedState(currentState))
            {
                return (textRect, imageRect);
            }

            // With the styled size of 16x16 and offset 4, extraOffset is 16 + 4 + 4 = 24.
            var linkImageSize = LinkImageSize.IsEmpty ? LinkImage!.Size : LinkImageSize;
            var extraOffset = linkImageSize.Width + LinkImageOffset + 4;
            // Left: only the image's right edge moves in. Right: the image's right edge moves in
            // and the text shifts left by 24. Above/Below: the text shifts only by the width (16),
            // with no offset or gap. Overlay: nothing moves.
            switch (currentState.ImagePosition)
            {
                case ButtonImagePosition.Left:
                    if (!imageRect.IsEmpty)
                    {
                        imageRect.Right -= extraOffset;
                    }

                    break;
                case ButtonImagePosition.Right:
                {
                    if (!imageRect.IsEmpty)
                    {
                        imageRect.Right -= extraOffset;
                    }

                    if (!textRect.IsEmpty)
                    {
                        textRect.X -= extraOffset;
                    }

                    break;
                }
                case ButtonImagePosition.Below:
                case ButtonImagePosition.Above:
                {
                    if (!imageRect.IsEmpty)
                    {
                        imageRect.Right -= extraOffset;
                    }

                    if (!textRect.IsEmpty)
                    {
                        textRect.X -= linkImageSize.Width;
                    }

                    break;
                }
                case ButtonImagePosition.Overlay:
                    break;
            }

            // Centre X is the right edge minus the offset minus half the width. For a 168-wide
            // button, 168 - 4 - 8 = 156, so the image spans 148 to 164 and sits vertically
            // centred.
            this.linkImageRectangle = RectangleF.FromCenter(
                new PointF(bounds.MiddleRight.X - LinkImageOffset - (linkImageSize.Width / 2f), bounds.MiddleY),
                linkImageSize);

            return (textRect, imageRect);
        }
    }
}
