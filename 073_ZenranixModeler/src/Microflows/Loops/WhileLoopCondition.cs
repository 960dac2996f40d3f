/*
 * Models the while-condition kind of loop source: a Boolean microflow expression plus a free-text
 * caption, each held in an undo-aware field. The expression is checked and postprocessed in an
 * expression context built from the containing activity's scope variables, with Boolean as the
 * expected type; the same context feeds the editor. It reports a missing expression as an error
 * and contributes the expression's variables along with the container's breakpoint variables. It
 * also collects usages from the expression and draws a "While" title with the caption on a single
 * line.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows.Loops
{
    [ModelClass("Microflows", "WhileLoopCondition", SdkName = "Microflows$WhileLoopCondition")]
    [UIName("While (condition is true)")]
    public sealed class WhileLoopCondition : LoopSource, IPostprocess, IHasUsages
    {
        [ModelProperty("WhileExpression", RetentionType.Detail, SdkName = "whileExpression", Optional = true)]
        public MicroflowExpression WhileExpression
        {
            get { return _whileExpression.Value; }
            set { _whileExpression.Value = value; }
        }

        [ModelProperty("Caption", RetentionType.Default, SdkName = "caption")]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        public const string DEFAULT_CAPTION = "";

        private readonly UndoAware<MicroflowExpression> _whileExpression;

        private readonly UndoAware<string> _caption;

        public WhileLoopCondition(LoopedActivity container) : base(container)
        {
            // The expression starts as null, which Check reports as a required property, and the
            // caption starts as the empty default.
            _whileExpression = new UndoAware<MicroflowExpression>(this, null);
            _caption = new UndoAware<string>(this, DEFAULT_CAPTION);
        }

        internal IMicroflowExpressionContext GetMicroflowExpressionContext()
        {
            return Container.GetMicroflow().CreateExpressionContext(Container.ScopeVariables, DataType.Boolean);
        }

        internal override IEnumerable<Pointer<string>> Variables
        {
            get { return MicroflowExpression.GetVariables(this, _whileExpression).Concat(Breakpoint.GetVariables(Container)); }
        }

        internal override void Check(IProblems problems)
        {
            if (WhileExpression == null)
            {
                problems.AddError(ProblemDescriptions.CE0099__LOOP_PROPERTY_REQUIRED("Expression")).At(Container);
            }

            WhileExpression?.Check(Container, problems, "");
        }

        internal override void Draw(Graphics g, Rectangle rect, HighlightInfo highlightInfo)
        {
            // The caption area starts 30 pixels to the right of the shape, leaving room for the
            // loop icon drawn at an offset of 4. The caption line sits directly below the measured
            // height of the title.
            var captionRect = new Rectangle(rect.X + 30, rect.Y, rect.Width, rect.Height);
            var titlePoint = new Point(captionRect.X + 10, captionRect.Y);
            var titleHeight = SizeUtil.Ceiling(g.MeasureString("While", MicroflowObject.CaptionFont)).Height;
            var valuePoint = new Point(titlePoint.X, titlePoint.Y + titleHeight);
            g.DrawString("While", MicroflowObject.CaptionFont, MicroflowObject.BlueBrush, titlePoint);
            g.DrawString(ToOneLineText(Caption), MicroflowObject.CaptionFont, MicroflowObject.CaptionBrush, valuePoint);
            g.DrawImage(Icons.LoopGrey_OneAndAHalf, new Point(rect.X + 4, rect.Y + 4));
        }

        public void Postprocess()
        {
            WhileExpression?.PostProcess(GetMicroflowExpressionContext());
        }

        private string ToOneLineText(string text)
        {
            // Line breaks are replaced so that a multi-line caption draws on one line; a null or
            // empty caption gives an empty string.
            return string.IsNullOrEmpty(text) ? string.Empty : text.Replace(Environment.NewLine, " ");
        }

        /// <summary>
        /// The explicit interface member wraps the callback in a UsagesInfo and forwards to the
        /// public overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            if (WhileExpression != null)
            {
                WhileExpression.CollectUsages(this, usages, "While expression");
            }
        }
    }
}
