/*
 * Animated hover highlight for one suggestion point view, drawn through the combined animation
 * renderer base. On creation it registers four animations. The outer circle grows from 18 to 38,
 * the inner circle from 10 to 30 and the icon from 10 to 22, each over 0.05 seconds. Meanwhile the
 * inner circle's alpha swings between 80 and 180 over one second until cancelled. Each render
 * reads the current values and draws centred on the view's location.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows.Animations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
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
            TimeSpan animationDuration = TimeSpan.FromSeconds(0.05);

            var outerCircleAnimation = new IntAnimationDefinition(OUTER_CIRCLE_SIZE_SMALL, OUTER_CIRCLE_SIZE_LARGE, animationDuration);
            var innerCircleAnimation = new IntAnimationDefinition(10, INNER_CIRCLE_SIZE_LARGE, animationDuration);
            var iconAnimation = new IntAnimationDefinition(10, ICON_SIZE, animationDuration);
            // Unlike the size animations, this one has no fixed end and repeats back and forth
            // until cancelled.
            var transparencyAnimation = new IntAnimationDefinition(80, 180, TimeSpan.FromSeconds(1), type: AnimationType.BackAndForthUntilCancelled);

            transparency = RegisterAnimation(transparencyAnimation);
            outerCircleSize = RegisterAnimation(outerCircleAnimation);
            innerCircleSize = RegisterAnimation(innerCircleAnimation);
            iconSize = RegisterAnimation(iconAnimation);
        }

        public override void RenderAnimations(Graphics graphics)
        {
            var location = (Point)suggestionPointView.Location;
            RectangleF outerCircle = RectangleUtil.ToRectangleOfSize(location, outerCircleSize.CurrentValue);
            RectangleF innerCircle = RectangleUtil.ToRectangleOfSize(location, innerCircleSize.CurrentValue);
            RectangleF icon = RectangleUtil.ToRectangleOfSize(location, iconSize.CurrentValue);

            // The outer circle stays at the pulse's lowest alpha, 80, while the inner circle uses
            // the animated alpha.
            var faintestColor = Color.FromArgb(80, SuggestionPointViewConstants.ICON_COLOR);
            var mostVisibleColor = Color.FromArgb(transparency.CurrentValue, SuggestionPointViewConstants.ICON_COLOR);

            graphics.DrawCircle(outerCircle, faintestColor);
            graphics.DrawCircle(innerCircle, mostVisibleColor);
            graphics.DrawImage(Icons.ZenranixAssistBowtie_Raw, icon);
        }

        /// <summary>
        /// Ownership compares suggestion points, not view instances, so a newly created view for
        /// the same point still matches.
        /// </summary>
        public bool IsOwnerOf(ISuggestionPointView view) => suggestionPointView.SuggestionPoint.Equals(view.SuggestionPoint);
    }
}
