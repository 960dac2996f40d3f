/*
 * Draws a focusable button from five named visual states, each a CustomButtonStateViewModel
 * holding colours, border, image and layout settings. Focus, hover, mouse, Enabled and Enter-key
 * handlers switch IsActive flags on those states and call Invalidate. OnPaint then paints the
 * first active state in the order of States. Draw builds the border and background paths, splits
 * the inner area between image and text through ArrangeContent, and passes the result to the
 * OnBeforeDrawFinished hook for subclasses. Click and Command live in the Eto Properties store,
 * where the command is subscribed to Click. Every state's PropertyChanged triggers a repaint once
 * ResumeLayout has subscribed to it.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Microsoft.Collections.Extensions;
using Zenranix.Modeler.Theming;
using Graphics = Eto.Drawing.Graphics;
using MouseEventArgs = Eto.Forms.MouseEventArgs;
using KeyEventArgs = Eto.Forms.KeyEventArgs;

namespace Zenranix.Modeler.Controls.Buttons
{
    [Eto.Handler(typeof(CustomStateButton.ICustomStateButtonHandler))]
    public partial class CustomStateButton : Drawable
    {
        /// <summary>
        /// Extends the Drawable callback so the platform handler can ask the control to click
        /// itself.
        /// </summary>
        public new interface ICallback : Drawable.ICallback
        {
            void Click(CustomStateButton customStateButton);
        }

        private new class Callback : Drawable.Callback, ICallback
        {
            /// <summary>
            /// Runs Command with CommandParameter directly instead of raising the Click event.
            /// </summary>
            public void Click(CustomStateButton customStateButton) => customStateButton.Command.Execute(customStateButton.CommandParameter);
        }

        /// <summary>
        /// One callback instance is shared by all buttons and handed out by GetCallback.
        /// </summary>
        private static readonly object callback = new Callback();

        /// <summary>
        /// Identity keys for values kept in the Eto Properties store rather than in fields.
        /// </summary>
        private static readonly object commandKey = new object();
        private static readonly object clickKey = new object();
        private static readonly object commandParameterKey = new object();

        /// <summary>
        /// Names used both as keys into States and as the names given to each state view model.
        /// </summary>
        protected const string DEFAULT_STATE_NAME = "Default";
        protected const string PRESSED_STATE_NAME = "Pressed";
        protected const string HOVER_STATE_NAME = "Hover";
        protected const string FOCUSED_STATE_NAME = "Focused";
        protected const string DISABLED_STATE_NAME = "Disabled";

        private CornerRadiusF cornerRadius;
        private int textOffset;
        private bool isAnimationEnabled;
        private ICustomStateButtonImageAnimation animation;

        /// <summary>
        /// Handlers are stored in Properties under clickKey, and OnClick raises them from there.
        /// </summary>
        public event EventHandler<EventArgs> Click
        {
            add => Properties.AddEvent(clickKey, value);
            remove => Properties.RemoveEvent(clickKey, value);
        }
        
        /// <summary>
        /// The insertion order is the paint priority, because OnPaint stops at the first active
        /// state.
        /// </summary>
        protected OrderedDictionary<string, CustomButtonStateViewModel> States { get; }
        
        protected FormattedText FormattedText { get; }

        public object CommandParameter
        {
            get => Properties.Get<object>(commandParameterKey);
            // Changing the parameter makes the bound command re-check CanExecute, which may change
            // Enabled through the Command setter's callback.
            set => Properties.Set(commandParameterKey, value,
                () =>
                {
                    Properties.UpdateCommandCanExecute(commandKey);
                    Invalidate();
                });
        }

        public ICommand Command
        {
            get => Properties.GetCommand(commandKey);
            // The command's CanExecute result is written to Enabled, which also toggles the
            // Disabled state. The add and remove delegates let the store attach the command to
            // Click, and the last delegate supplies the current parameter.
            set => Properties.SetCommand(commandKey, value, enabled =>
                {
                    Enabled = enabled;
                    Invalidate();
                }, handler => Click += handler, handler => Click -= handler, () => CommandParameter);
        }

        /// <summary>
        /// The constructor adds all five keys, so these lookups resolve as long as no entry is
        /// removed from States.
        /// </summary>
        protected CustomButtonStateViewModel DefaultStateInner => States[DEFAULT_STATE_NAME];
        public ICustomButtonStateViewModel DefaultState => DefaultStateInner;
        
        protected CustomButtonStateViewModel PressedStateInner => States[PRESSED_STATE_NAME];
        public ICustomButtonStateViewModel PressedState => PressedStateInner;
        
        protected CustomButtonStateViewModel HoverStateInner => States[HOVER_STATE_NAME];
        public ICustomButtonStateViewModel HoverState => HoverStateInner;
        
        protected CustomButtonStateViewModel FocusStateInner => States[FOCUSED_STATE_NAME];
        public ICustomButtonStateViewModel FocusState => FocusStateInner;
        
        protected CustomButtonStateViewModel DisabledStateInner => States[DISABLED_STATE_NAME];
        public ICustomButtonStateViewModel DisabledState => DisabledStateInner;

        /// <summary>
        /// An empty or null value skips text drawing and lets Above and Below layouts centre the
        /// image in the full bounds.
        /// </summary>
        public string Text
        {
            get => FormattedText.Text;
            set
            {
                FormattedText.Text = value;
                Invalidate();
            }
        }

        public Font Font
        {
            get => FormattedText.Font;
            set
            {
                FormattedText.Font = value;
                Invalidate();
            }
        }

        public CornerRadiusF CornerRadius
        {
            get => cornerRadius;
            // SetAndInvalidate skips the repaint when the new radius equals the current one.
            set => SetAndInvalidate(ref cornerRadius, value);
        }

        public FormattedTextAlignment TextAlignment
        {
            get => FormattedText.Alignment;
            set
            {
                FormattedText.Alignment = value;
                Invalidate();
            }
        }

        public int TextOffset
        {
            get => textOffset;
            set => SetAndInvalidate(ref textOffset, value);
        }

        /// <summary>
        /// Assignments are ignored while Animation is null, so Animation must be set first. Draw
        /// checks Animation.Enabled, not this field.
        /// </summary>
        public bool IsAnimationEnabled
        {
            get => isAnimationEnabled;
            set
            {
                if (Animation == null)
                {
                    return;
                }

                isAnimationEnabled = value;
                Animation.Enabled = isAnimationEnabled;
            }
        }

        /// <summary>
        /// The value must be non-null, because the setter writes the animation's back-reference to
        /// this button.
        /// </summary>
        public ICustomStateButtonImageAnimation Animation
        {
            get => animation;
            set
            {
                animation = value;
                animation.CustomStateButton = this;
            }
        }

        protected override object GetCallback() => callback;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focused only shows when Disabled, Pressed and Hover are inactive, since it comes
            // after them in States.
            FocusStateInner.IsActive = true;
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            FocusStateInner.IsActive = false;
            Invalidate();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then subscribes the handler to Click.
        /// </summary>
        public CustomStateButton([NotNull] EventHandler<EventArgs> onClick) : this() => Click += onClick;

        public CustomStateButton()
        {
            CanFocus = true;
            FormattedText = new FormattedText
            {
                Wrap = FormattedTextWrapMode.Word,
                Trimming = FormattedTextTrimming.CharacterEllipsis,
                Alignment = FormattedTextAlignment.Center,
                Font = new Font(SystemFont.Default)
            };

            // Default gap that DrawText applies on the aligned side for Left and Right alignment.
            // ImageActionButton saves this value so it can restore it.
            textOffset = 4;

            // Resulting paint priority is Disabled, Pressed, Hover, Focused, Default. Default
            // starts active and nothing here clears it, so it is drawn when no other state
            // applies.
            States = new OrderedDictionary<string, CustomButtonStateViewModel>
            {
                [DISABLED_STATE_NAME] = new CustomButtonStateViewModel(DISABLED_STATE_NAME),
                [PRESSED_STATE_NAME] = new CustomButtonStateViewModel(PRESSED_STATE_NAME),
                [HOVER_STATE_NAME] = new CustomButtonStateViewModel(HOVER_STATE_NAME),
                [FOCUSED_STATE_NAME] = new CustomButtonStateViewModel(FOCUSED_STATE_NAME),
                [DEFAULT_STATE_NAME] = new CustomButtonStateViewModel(DEFAULT_STATE_NAME) { IsActive = true },
            };
            
            // Subscribes OnPropertyChanged on every state so that later edits to a state repaint
            // the button.
            ResumeLayout();
        }

        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                base.Enabled = value;
                // Disabled is first in States, so while disabled it hides Pressed, Hover and
                // Focused.
                DisabledStateInner.IsActive = !value;
                Invalidate();
            }
        }

        /// <summary>
        /// Repaints only when loaded and visible, so edits made before the control is shown cost no
        /// redraw.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Loaded && Visible)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Because the Command setter subscribes the command to Click, raising Click here also
        /// executes a bound command.
        /// </summary>
        protected virtual void OnClick(EventArgs e) => Properties.TriggerEvent(clickKey, this, e);

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Loaded && Visible)
            {
                Invalidate();
            }
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the primary button arms Pressed while enabled. The event is marked handled in
            // every case.
            if (Enabled && e.Buttons == MouseButtons.Primary)
            {
                PressedStateInner.IsActive = true;
                Invalidate();
            }

            e.Handled = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var rectangle = new Rectangle(Size);
            // A click needs both press and release on the button. For a 100x30 button, a release
            // at (120,10) lies outside the rectangle, so Pressed is cleared and no click fires.
            if (PressedStateInner.IsActive && rectangle.Contains((Point)e.Location))
            {
                PressedStateInner.IsActive = false;
                Invalidate();
                // Enabled is checked again because the button may have been disabled between press
                // and release.
                if (Enabled)
                {
                    OnClick(EventArgs.Empty);
                }
            }
            else
            {
                PressedStateInner.IsActive = false;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            HoverStateInner.IsActive = true;
            Invalidate();
        }
        
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            HoverStateInner.IsActive = false;
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Enter clicks only while focused and, as with mouse clicks, only while enabled.
            if (Enabled && FocusStateInner.IsActive && e.Key == Keys.Enter)
            {
                OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// With applyToExcludedStates false, states whose IsExcluded is set are skipped. Each state
        /// is unsubscribed while the action runs, so a batch of edits triggers one Invalidate at
        /// the end instead of one per property. The handler is subscribed again afterwards even if
        /// SuspendLayout had removed it.
        /// </summary>
        public void ForAllStates(Action<CustomButtonStateViewModel> action, bool applyToExcludedStates = true)
        {
            foreach (var state in States.Values.Where(state => applyToExcludedStates || !state.IsExcluded))
            {
                state.PropertyChanged -= OnPropertyChanged;
                action(state);
                state.PropertyChanged += OnPropertyChanged;
            }

            if (Loaded && Visible)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Called right after the active state is drawn, with the background bounds. The clip is
        /// still set to the background path.
        /// </summary>
        protected virtual void OnBeforeDrawFinished(Graphics graphics, RectangleF rect, ICustomButtonStateViewModel state)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!Visible)
            {
                base.OnPaint(e);
                return;
            }

            var rect = new RectangleF(Size);

            // Only the first active state is painted, and the loop breaks after it. If no state is
            // active, only the base paint runs.
            foreach (var state in States.Values)
            {
                if (!state.IsActive)
                {
                    continue;
                }

                var rectangle = Draw(e.Graphics, rect, state);

                OnBeforeDrawFinished(e.Graphics, rectangle, state);
                break;
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Uses Equals for the comparison. A null reference field always takes the new value and
        /// repaints. Value types are never null, so equal values are skipped.
        /// </summary>
        protected void SetAndInvalidate<T>(ref T field, T value)
        {
            if ((field != null && field.Equals(value)))
            {
                return;
            }

            field = value;
            if (Loaded && Visible)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Each call adds another subscription per state, so repeated calls without SuspendLayout
        /// lead to repeated Invalidate calls per change.
        /// </summary>
        protected void ResumeLayout()
        {
            foreach (var state in States.Values)
            {
                state.PropertyChanged += OnPropertyChanged;
            }
        }

        protected void SuspendLayout()
        {
            foreach (var state in States.Values)
            {
                state.PropertyChanged -= OnPropertyChanged;
            }
        }
        
        /// <summary>
        /// The border is drawn by filling the outer path and then filling the inset background path
        /// over it, which leaves a ring as wide as BorderThickness. Clipping to the background path
        /// keeps the image and text inside the rounded inner shape. Returns the inner bounds for
        /// the hook.
        /// </summary>
        private RectangleF Draw(Graphics graphics, RectangleF rect, ICustomButtonStateViewModel state)
        {
            graphics.PixelOffsetMode = PixelOffsetMode.None;

            using var borderPath = CreatePath(rect, cornerRadius, state.BorderThickness);
            using var backgroundPath = CreatePath(rect, cornerRadius, state.BorderThickness, true);
            using var textBrush = new SolidBrush(state.TextColor);
            using var backgroundBrush = new SolidBrush(state.BackgroundColor);
            using var borderBrush = new SolidBrush(state.BorderColor);
            // With zero thickness both paths are the same, so the border fill is skipped.
            if (state.BorderThickness != 0)
            {
                graphics.FillPath(borderBrush, borderPath);
            }

            graphics.FillPath(backgroundBrush, backgroundPath);

            graphics.SetClip(backgroundPath);

            var (imageRectangle, textRectangle) = ArrangeContent(backgroundPath.Bounds, state);

            if (Animation != null && Animation.Enabled)
            {
                Animation.DrawImage(state.Image, imageRectangle, graphics);
            }
            else
            {
                DrawImage(state.Image, imageRectangle, graphics);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                DrawText(graphics, textRectangle, textBrush, FormattedText);
            }

            return backgroundPath.Bounds;
        }

        protected virtual void DrawImage(Image image, RectangleF imageRectangle, Graphics graphics)
        {
            if (image == null)
            {
                return;
            }

            graphics.ImageInterpolation = ImageInterpolation.High;

            graphics.DrawImage(image, imageRectangle);
        }

        /// <summary>
        /// For the inner path, the rectangle shrinks by the thickness on every side and each corner
        /// radius by the thickness. With rect 100x30, thickness 2 and radius 6, the result is 96x26
        /// at (2,2) with radius 4.
        /// </summary>
        private static IGraphicsPath CreatePath(RectangleF rect, CornerRadiusF radius, float borderThickness, bool inner = false)
        {
            bool IsCornerRadiusLessThanBorderThickness() => radius.TopLeft < borderThickness && 
                                                            radius.BottomLeft < borderThickness &&
                                                            radius.BottomRight < borderThickness &&
                                                            radius.TopRight < borderThickness;

            var adjustedRadius = radius;
            if (inner)
            {
                rect.Inflate(-borderThickness, -borderThickness);
                adjustedRadius = radius - borderThickness;
            }

            // A plain rectangle is used when the radius is zero, or for the inner path when every
            // corner radius is smaller than the thickness, because then no rounded inner corner
            // remains.
            if (radius.IsZero || (inner && IsCornerRadiusLessThanBorderThickness()))
            {
                var graphicsPath = new GraphicsPath();
                graphicsPath.AddRectangle(rect);
                return graphicsPath;
            }

            return GraphicsPath.GetRoundRect(rect, adjustedRadius.TopLeft, adjustedRadius.TopRight,
                adjustedRadius.BottomRight, adjustedRadius.BottomLeft);
        }

        /// <summary>
        /// Splits the inner bounds between image and text by ImagePosition. Without an image, the
        /// text keeps the full bounds. Overlay centres the image and leaves the text over the full
        /// area.
        /// </summary>
        protected virtual (RectangleF image, RectangleF text) ArrangeContent(RectangleF bounds, ICustomButtonStateViewModel currentState)
        {
            // With no image the size is empty. An image that fits the local bounds keeps its own
            // size, and ImageSize, or the bounds when ImageSize is empty, applies only when the
            // image exceeds them.
            SizeF FitImage(RectangleF localBounds)
            {
                var image = currentState.Image;
                if (image == null)
                {
                    return SizeF.Empty;
                }
                
                var size = currentState.ImageSize.IsEmpty ? localBounds.Size : currentState.ImageSize;
                if (image.Height > localBounds.Height || image.Width > localBounds.Width)
                {
                    return image.Size.FitToExactSize(new Size(size));
                }

                return image.Size;
            }

            // Splits at the vertical middle. For bounds (0,0,100,40), the top half is (0,0,100,20)
            // and the bottom half is (0,20,100,20).
            RectangleF BisectRectangle(RectangleF rectangle, bool returnTop)
            {
                if (!returnTop)
                {
                    return new RectangleF(rectangle.MiddleLeft, rectangle.BottomRight);
                }

                return new RectangleF(rectangle.Location, rectangle.MiddleRight);
            }

            var imageRectangle = RectangleF.Empty;
            var textRectangle = bounds;
            switch (currentState.ImagePosition)
            {
                case ButtonImagePosition.Left:   
                {
                    var imageSize = FitImage(bounds);
                    // The image sits ImageOffset from the left edge, centred vertically, and the
                    // text takes everything to its right.
                    imageRectangle = new RectangleF(imageSize)
                    {
                        X = bounds.X + currentState.ImageOffset,
                        MiddleY = bounds.MiddleY
                    };
                    textRectangle = RectangleF.FromSides(imageRectangle.Right, bounds.Top, bounds.Right, bounds.Bottom);
                    break;
                }
                case ButtonImagePosition.Right:
                {
                    var imageSize = FitImage(bounds);
                    imageRectangle = new RectangleF(imageSize) 
                    {
                        X = bounds.Right - imageSize.Width - currentState.ImageOffset,
                        MiddleY = bounds.MiddleY
                    };
                    // Mirror of Left: the image is ImageOffset from the right edge, and the text
                    // ends where the image starts.
                    textRectangle.Right = imageRectangle.Left;
                    break;
                }
                case ButtonImagePosition.Above:
                {   
                    if (currentState.Image != null)
                    {
                        // Without text, the image is centred in the whole area and the text
                        // rectangle is emptied.
                        if (string.IsNullOrEmpty(Text))
                        {
                            textRectangle = RectangleF.Empty;
                            var imageSize = FitImage(bounds);
                            imageRectangle = RectangleF.FromCenter(bounds.Center, imageSize);
                        }
                        else
                        {
                            var topRectangle = BisectRectangle(bounds, true);
                            var imageSize = FitImage(topRectangle);
                            imageRectangle = RectangleF.FromCenter(topRectangle.Center, imageSize);
                            // ImageOffset moves the image down, and the text starts below it.
                            imageRectangle.Y += currentState.ImageOffset;
                            textRectangle = RectangleF.FromSides(bounds.Left, imageRectangle.Bottom, bounds.Right, bounds.Bottom);
                        }
                    }
                    break;
                }
                case ButtonImagePosition.Below:
                {
                    if (currentState.Image != null)
                    {
                        if (string.IsNullOrEmpty(Text))
                        {
                            textRectangle = RectangleF.Empty;
                            var imageSize = FitImage(bounds);
                            imageRectangle = RectangleF.FromCenter(bounds.Center, imageSize);
                        }
                        else
                        {
                            var bottomRectangle = BisectRectangle(bounds, false);
                            var imageSize = FitImage(bottomRectangle);
                            imageRectangle = RectangleF.FromCenter(bottomRectangle.Center, imageSize);
                            // ImageOffset moves the image up, and the text ends above it.
                            imageRectangle.Y -= currentState.ImageOffset;
                            textRectangle = RectangleF.FromSides(bounds.Left, bounds.Top, bounds.Right, imageRectangle.Top);
                        }
                    }
                    break;
                }
                case ButtonImagePosition.Overlay:
                {
                    var imageSize = FitImage(bounds);
                    imageRectangle = RectangleF.FromCenter(bounds.Center, imageSize);
                    break;
                }
            }

            return (imageRectangle, textRectangle);
        }

        /// <summary>
        /// Measures within the bounds, centres the measured block vertically, pins it to the left
        /// edge, then limits the drawing size by alignment. For bounds from x 10 to 110, height 30
        /// with top 0, and offset 4: Left draws at x 14 with width 96, Right at x 10 with width 96,
        /// Center at x 10 with width 100. A 14-high block starts at y 8 with a maximum height of
        /// 22.
        /// </summary>
        private void DrawText(Graphics graphics, RectangleF bounds, SolidBrush textBrush, FormattedText formattedText)
        {
            // Areas one pixel or less in either dimension are skipped.
            if (bounds.Size.Height <= 1 || bounds.Size.Width <= 1)
            {
                return;
            }
            
            formattedText.ForegroundBrush = textBrush;

            formattedText.MaximumSize = bounds.Size;
            var measures = formattedText.Measure();
            var measureRect = RectangleF.FromCenter(bounds.Center, measures);
            measureRect.Left = bounds.Left;

            float width;
            switch (formattedText.Alignment)
            {
                case FormattedTextAlignment.Left:
                    measureRect.X = bounds.TopLeft.X + textOffset;
                    width = bounds.Right - measureRect.X;
                    break;
                case FormattedTextAlignment.Right:
                    width = bounds.Right - measureRect.X - textOffset;
                    break;
                default:
                    width = bounds.Right - measureRect.X;
                    break;
            }

            var height = bounds.Bottom - measureRect.Y;
            // Negative sizes are clamped to 1.
            formattedText.MaximumSize = new SizeF(width < 0 ? 1 : width, height < 0 ? 1 : height);

            graphics.DrawText(formattedText, measureRect.TopLeft);
        }
    }
}
