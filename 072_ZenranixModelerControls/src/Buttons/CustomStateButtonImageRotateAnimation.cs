/*
 * Spins a button image in 45-degree steps while enabled. A UI timer advances the angle and
 * invalidates CustomStateButton, which must be set before the timer fires, and DrawImage then
 * paints the image rotated about its own center.
 */
using System;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons {
	/// <summary>
	/// Rotation animation to apply to the button's image (in the image bounds).
	/// </summary>
	public sealed class CustomStateButtonImageRotateAnimation : ICustomStateButtonImageAnimation, IDisposable {
		float imageRotateAngle;
		bool enabled;
        readonly UITimer imageAnimationTimer;

        public CustomStateButton CustomStateButton { get; set; }

		public bool Enabled {
			get {
				return enabled;
			}
			set {
				if (enabled == value)
					return;

				if (value)
					imageAnimationTimer.Start();
				else {
					// Resetting the angle means the next draw, and any later restart, begins
					// upright.
					imageRotateAngle = 0;
					imageAnimationTimer.Stop();
				}

				enabled = value;
			}
		}

		public CustomStateButtonImageRotateAnimation() {
			imageAnimationTimer = new UITimer { Interval = 0.125 };
			imageAnimationTimer.Elapsed += OnImageAnimationTimerElapsed;
		}

		public void DrawImage(Image image, RectangleF imageRectangle, Graphics graphics) {
			if (image == null)
				return;

			if (enabled) {
				graphics.SaveTransform();

				// Moving the origin to the image center, rotating, then moving back makes the
				// image pivot in place; the saved transform is restored afterwards.
				graphics.TranslateTransform(imageRectangle.Center);
				graphics.RotateTransform(imageRotateAngle);
				graphics.TranslateTransform(imageRectangle.Center * -1);
			}

			graphics.ImageInterpolation = ImageInterpolation.High;
			graphics.DrawImage(image, imageRectangle);

			if (enabled)
				graphics.RestoreTransform();
		}

		void OnImageAnimationTimerElapsed(object sender, EventArgs e) {
			// At 0.125 s per tick, eight 45-degree steps make one turn per second: 315 + 45 = 360
			// wraps to 0.
			imageRotateAngle += 45;
			if (imageRotateAngle >= 360)
				imageRotateAngle = 0;

			CustomStateButton.Invalidate();
		}

		void Dispose(bool disposing) {
			if (disposing) {
				imageAnimationTimer.Elapsed -= OnImageAnimationTimerElapsed;
				imageAnimationTimer?.Dispose();
			}
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
