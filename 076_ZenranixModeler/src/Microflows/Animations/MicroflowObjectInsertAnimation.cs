/*
 * Highlights a microflow object just inserted on the canvas. Over 500 ms, an outline in the
 * selection border colour grows outward from the object's shape while its alpha falls from 100 to
 * 0. Two one-time integer animations drive the growth percentage and the alpha, and each paint
 * redraws the outline from their current values.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Microflows.Animations
{
    public class MicroflowObjectInsertAnimation : CombinedAnimationRenderer
    {
        public MicroflowObjectInsertAnimation(IAnimator animator, IMicroflowObject obj)
            : base(animator)
        {
            this.obj = obj;

            IntAnimationDefinition outlineAnimationDefinition =
                new IntAnimationDefinition(0, GetGrowthPercentageForMicroflowObjectOutline(),
                    TimeSpan.FromMilliseconds(ANIMATION_DURATION),
                    AnimationType.OneTime);
            outlineAnimation = RegisterAnimation(outlineAnimationDefinition);

            IntAnimationDefinition transparancyAnimationDefinition =
                new IntAnimationDefinition(100, 0, TimeSpan.FromMilliseconds(ANIMATION_DURATION),
                    AnimationType.OneTime);
            transparencyAnimation = RegisterAnimation(transparancyAnimationDefinition);
        }

        public override void RenderAnimations(Graphics graphics)
        {
            int ScaleDimension(int dimension)
            {
                // The outline animation's value is a percentage of the dimension. For example, a
                // width of 100 at 35 percent gives 35.
                return (int)((dimension * outlineAnimation.CurrentValue) / 100f);
            }

            // Alpha starts at 100 out of 255, so the outline is drawn partly transparent from its
            // first frame.
            Pen pen = new Pen(new SolidBrush(Color.FromArgb(transparencyAnimation.CurrentValue, ColorScheme.Border.Selection)), 2);
            var r = obj.GetRectangle();
            // Inflate adds the amount on each side, so at 70 percent a 100-wide object's outline
            // ends 240 wide.
            r.Inflate(ScaleDimension(r.Width), ScaleDimension(r.Height));

            graphics.DrawPath(pen, obj.GetPath(r));
        }

        private int GetGrowthPercentageForMicroflowObjectOutline()
        {
            // Looped activities grow by 20 percent; every other object grows by 70.
            if (obj is LoopedActivity)
                return LOOP_GROWTH_PERCENTAGE;

            return GENERIC_GROWTH_PERCENTAGE;
        }

        private readonly IMicroflowObject obj;
        private readonly IAnimation<int> transparencyAnimation;
        private readonly IAnimation<int> outlineAnimation;

        private const int ANIMATION_DURATION = 500;
        private const int LOOP_GROWTH_PERCENTAGE = 20;
        private const int GENERIC_GROWTH_PERCENTAGE = 70;
    }
}
