/*
 * A ToolStripLabel that acts as a two-image toggle for a SwitchStatus. State can be set directly,
 * through SetState, or by a click; a change of value swaps the shown image and raises
 * StateChanged. Once the item has a parent strip, the image is scaled to that strip's image
 * height, and scaled copies are disposed as they are replaced. Dispose releases both state images
 * and the cursor changer, then raises OnDisposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.ObleVio.LogicBot.AssistSwitch;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.ObleVio.LogicBot.View.Toolbar
{
    public class ToggleStripButton : ToolStripLabel
    {
        public event EventHandler StateChanged;
        public event EventHandler OnDisposed;
        private Image offStateImage;
        private Image onStateImage;
        private SwitchStatus state;
        private readonly ToolStripCursorChanger cursorChanger;

        public ToggleStripButton()
        {
            // The strip's own scaling is turned off because ScaleImageToButtonSize does the
            // scaling. Setting ScalingOfImage to SizeToFit turns that path on.
            ImageScaling = ToolStripItemImageScaling.None;
            ScalingOfImage = ToolStripItemImageScaling.SizeToFit;

            // Hooks this item's mouse enter and leave events for the hand cursor. Dispose unhooks
            // them.
            cursorChanger = new ToolStripCursorChanger(this);
        }

        public ToggleStripButton(Image onStateImage, Image offStateImage) : this()
        {
            this.onStateImage = onStateImage;
            this.offStateImage = offStateImage;

            SetImage();
        }

        public override ToolStripItemDisplayStyle DisplayStyle
        {
            get => base.DisplayStyle;
            // The assigned value is ignored. The style stays Image, so only the state image is
            // drawn.
            set => base.DisplayStyle = ToolStripItemDisplayStyle.Image;
        }

        public Image OnStateImage
        {
            get => onStateImage;
            set
            {
                onStateImage = value;
                SetImage();
            }
        }

        public Image OffStateImage
        {
            get => offStateImage;
            set
            {
                offStateImage = value;
                SetImage();
            }
        }

        public ToolStripItemImageScaling ScalingOfImage { get; set; }

        public SwitchStatus State
        {
            get => state;
            set
            {
                // Assigning a value equal to the current one returns here, without a new image or
                // a StateChanged event.
                if (state == value) return;
                state = value;
                OnStateChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            onStateImage?.Dispose();
            offStateImage?.Dispose();
            onStateImage = null;
            offStateImage = null;

            cursorChanger.Dispose();

            OnDisposed?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Scaling needs Parent.ImageScalingSize, so the image is rebuilt when the button joins a
        /// strip. Removal from a strip keeps the current image.
        /// </summary>
        protected override void OnParentChanged(ToolStrip oldParent, ToolStrip newParent)
        {
            base.OnParentChanged(oldParent, newParent);
            if (newParent == null) return;
            SetImage();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // An OffUntilNextLaunch state is inverted by SwitchStatus.Invert, whose result is not
            // shown here.
            State = State.Invert();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (DisplayStyle != ToolStripItemDisplayStyle.Image)
            {
                DisplayStyle = ToolStripItemDisplayStyle.Image;
            }

            // ImageScaling is reset before every paint so the ToolStrip does not scale the already
            // scaled image a second time.
            ImageScaling = ToolStripItemImageScaling.None;

            base.OnPaint(e);
        }

        /// <summary>
        /// Keeps the aspect ratio and matches the parent's image height. Example: a 40x20 image on
        /// a strip whose height is 16 gets width 40*16/20 = 32. The source image is returned
        /// unchanged when there is no image, no scaling or no parent.
        /// </summary>
        protected virtual Image ScaleImageToButtonSize(Image image)
        {
            if (image == null || ScalingOfImage == ToolStripItemImageScaling.None || Parent == null)
                return image;

            var height = Parent.ImageScalingSize.Height;
            var width = (int) (image.Width * height / (double) image.Height);
            return ImageUtil.ScaleSmoothDpiUnaware(image, width, height);
        }

        /// <summary>
        /// True maps to On and false maps to Off; this method never produces OffUntilNextLaunch.
        /// </summary>
        public void SetState(bool onState)
        {
            State = onState ? SwitchStatus.On : SwitchStatus.Off;
        }

        protected virtual void OnStateChanged()
        {
            SetImage();
            StateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SetImage()
        {
            // When called from another thread, the method reruns itself on the parent strip's
            // thread through Invoke.
            if (Parent != null && Parent.InvokeRequired)
            {
                Parent.Invoke(SetImage);
                return;
            }

            var prevImage = Image;
            Image = ScaleImageToButtonSize(State == SwitchStatus.On ? this.OnStateImage : this.OffStateImage);
            // Only scaled copies are disposed here. The original on and off images are kept
            // because the next state change uses them again.
            if (prevImage != null && prevImage != this.OnStateImage && prevImage != this.OffStateImage)
            {
                prevImage.Dispose();
            }
        }
    }
}
