/*
 * Renders a suggestion point's hover highlight as animations registered on the shared animator. An
 * outer circle, an inner circle and the assist icon grow from small to full size, while the inner
 * circle's alpha pulses. Each frame reads the current animation values and draws them around the
 * owning view's location.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
	internal class HoveredState : CombinedAnimationRenderer
	{
		private const int OUTER_CIRCLE_SIZE_SMALL = 18;
		private const int OUTER_CIRCLE_SIZE_LARGE = 38;
		private const int INNER_CIRCLE_SIZE_LARGE = 30;
		private const int ICON_SIZE = 22;

		private readonly IAnimation<int> transparency;
		private readonly IAnimation<int> outerCircleSize;
		private readonly IAnimation<int> innerCircleSize;
		private readonly IAnimation<int> iconSize;
		private readonly ISuggestionPointView suggestionPointView;

		public HoveredState(ISuggestionPointView suggestionPointView, IAnimator animator) : base(animator)
		{
			this.suggestionPointView = suggestionPointView;

			// All three growth animations run linearly over 50 ms: the outer circle from 18 to 38,
			// the inner circle from 10 to 30 and the icon from 10 to 22.
			var durationOfExpand = TimeSpan.FromSeconds(0.05);
			var outerCircleAnimation = new IntAnimationDefinition(
				OUTER_CIRCLE_SIZE_SMALL,
				OUTER_CIRCLE_SIZE_LARGE,
				durationOfExpand,
				AnimationType.FadeIn,
				AnimationFunctions.Linear);

			var innerCircleAnimation = new IntAnimationDefinition(
				10,
				INNER_CIRCLE_SIZE_LARGE,
				durationOfExpand,
				AnimationType.FadeIn,
				AnimationFunctions.Linear);

			var iconAnimation = new IntAnimationDefinition(
				10,
				ICON_SIZE,
				durationOfExpand,
				AnimationType.FadeIn,
				AnimationFunctions.Linear);

			// The inner circle's alpha pulses between 80 and 180 over one second.
			var transparencyAnimation = new IntAnimationDefinition(
				80,
				180,
				TimeSpan.FromSeconds(1.0),
				AnimationType.Pulse);
			this.transparency = this.RegisterAnimation(transparencyAnimation);
			this.outerCircleSize = this.RegisterAnimation(outerCircleAnimation);
			this.innerCircleSize = this.RegisterAnimation(innerCircleAnimation);
			this.iconSize = this.RegisterAnimation(iconAnimation);
		}

		public override void RenderAnimations(Graphics graphics)
		{
			var location = (Point) suggestionPointView.Location;
			var outerSize5 = location.ToRectangleOfSize(this.outerCircleSize.CurrentValue);
			var innerSize = location.ToRectangleOfSize(this.innerCircleSize.CurrentValue);
			var iconSize = location.ToRectangleOfSize(this.iconSize.CurrentValue);
			// The outer circle keeps a fixed alpha of 80, so only the inner circle pulses.
			var colorOuter = Color.FromArgb(80, SuggestionPointViewConstants.ICON_COLOR);
			var colorInner = Color.FromArgb(this.transparency.CurrentValue, 
				SuggestionPointViewConstants.ICON_COLOR);

			graphics.DrawCircle(outerSize5, colorOuter);
			graphics.DrawCircle(innerSize, colorInner);
			graphics.DrawImage(Icons.ZenranixAssistBowtie_Raw, iconSize);
		}

		/// <summary>
		/// Ownership compares suggestion points rather than views, so a freshly created view for
		/// the same point still matches.
		/// </summary>
		public bool IsOwnerOf(ISuggestionPointView view) => this.suggestionPointView.SuggestionPoint
			.Equals(view.SuggestionPoint);
	}
}
