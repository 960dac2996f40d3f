/*
 * A decision node in a microflow diagram. Its condition must be Boolean or enumeration typed, and
 * each outgoing sequence flow carries a case value. GetCaseValues derives the required cases from
 * the condition type. GetCaseValueProblem, FindCasesNotCovered, CheckFlows and GatherMissingFlows
 * compare those cases with the outgoing flows to report duplicates, gaps and missing error
 * handlers. Allowed error handling depends on whether the owning document is a nanoflow, and
 * OnPostInsert coerces settings to fit. Model properties live in UndoAware wrappers so edits pass
 * through the undo system, and hit-testing, drawing and toolbox previews all share the static
 * diamond path.
 */
using System.Linq;
using Zenranix.Modeler.Undo;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Zenranix.Modeler.Controls;
    using Zenranix.Modeler.Controls.Menus;

    [UINameAttribute("Decision")]
    [ModelClassAttribute("Microflows", "ExclusiveSplit", SdkName = "Microflows$ExclusiveSplit")]
    public sealed class ExclusiveSplit: MicroflowObject, ISplit, ICopyable, IHasUsages, IPostprocess, IUseVariables, ICanThrowError, IDocumentedObject, IHasMultilineCaption, IPostInsert
    {
        /// <summary>
        /// Served as DefaultSize; the constructor sets the initial SizeStorage from DEFAULT_WIDTH
        /// and DEFAULT_HEIGHT, which hold the same 90 by 60.
        /// </summary>
        public static readonly Size DEFAULT_SIZE = new Size(90, 60);
        const int DEFAULT_WIDTH = 90;
        const int DEFAULT_HEIGHT = 60;
        const int PADDING = 5;
        public const string DEFAULT_CAPTION = "";
        public const ErrorHandlingType DEFAULT_ERROR_HANDLING_TYPE = ErrorHandlingType.Rollback;
        public const string DEFAULT_DOCUMENTATION = "";

        /// <summary>
        /// Each model property is backed by an UndoAware wrapper created in the constructor, so
        /// setting a property goes through the undo system instead of a plain field.
        /// </summary>
        readonly UndoAware<SplitCondition> _splitCondition;
        readonly UndoAware<string> _caption;
        readonly UndoAware<ErrorHandlingType> _errorHandlingType;
        readonly UndoAware<string> _documentation;

        [UINameProperty]
        public string Name => Caption;

        /// <summary>
        /// Gets the type of the condition.
        /// </summary>
        /// <value>The type of the condition.</value>
        public DataType ConditionType => SplitCondition.Type;

        /// <summary>
        /// Decides both the allowed error handling types and whether a rule condition is kept after
        /// insertion.
        /// </summary>
        private bool IsInsideNanoflow => GetDocument() is Nanoflow;

        /// <summary>
        /// Gets the case values.
        /// </summary>
        /// <returns>The value cases.</returns>
        public HashSet<CaseValue> GetCaseValues() {
            // Booleans yield the two cases "true" and "false", lower-cased from bool.ToString.
            // Enumerations yield one case per value plus the "(empty)" default, so an enumeration
            // with values A and B gives three cases. Any other type, or an enumeration that fails
            // to resolve, yields an empty set.
            var valueCases = new HashSet<CaseValue>();

            if (ConditionType.Kind == DataTypeKind.Boolean) {
                valueCases.Add(new EnumerationCase(true.ToString().ToLower()));
                valueCases.Add(new EnumerationCase(false.ToString().ToLower()));
            } else if (ConditionType.IsEnumeration) {
                // EnumerationId may be null or may not resolve; in both cases no cases are added,
                // not even the default.
                IEnumeration enums = ConditionType.EnumerationId?.Resolve<IEnumeration>(this);
                if (enums != null) {
                    foreach (IEnumerationValue enumValue in enums.Values) {
                        valueCases.Add(new EnumerationCase(enumValue.Name));
                    }
                    valueCases.Add(DefaultCaseValue);
                }
            }

            return valueCases;
        }

        /// <summary>
        /// A fresh instance is built on each access, so matching it against flow case values
        /// depends on how CaseValue compares instances.
        /// </summary>
        private static CaseValue DefaultCaseValue => new EnumerationCase("(empty)");

        /// <summary>
        /// Returns nothing for an unknown condition type. Returns CE0773 if the value is not among
        /// the valid cases, and CE0771 once a second outgoing flow carries the same value. For
        /// example, two flows both set to "true" report CE0771 when the second one is reached.
        /// </summary>
        public Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue) {
            DataType type = ConditionType;
            if (type.IsUnknown) {
                return Option.None;
            }

            List<SequenceFlow> seqFlow = GetOutgoingSequenceFlows();
            if (!GetCaseValues().Contains(caseValue)) {
                return ProblemDescriptions.CE0773__VALUE_MUST_BE_OF_TYPE(type.ToString());
            }

            bool foundCaseValue = false;
            foreach (SequenceFlow f in seqFlow) {
                if (f.CaseValue.Equals(caseValue)) {
                    if (foundCaseValue) {
                        return ProblemDescriptions.CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW;
                    }
                    foundCaseValue = true;
                }
            }

            return Option.None;
        }
        #region Properties

        /// <summary>
        /// Opens the decision form through ShowDialogInTransaction, labelled "edit decision".
        /// </summary>
        internal override void EditProperties() {
            FormSpecUtil.ShowDialogInTransaction(new ExclusiveSplitForm(this), this, "edit decision");
        }

        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY) {
            // Items are appended after the base items in a fixed order: go to rule, error
            // handling, separator, breakpoint items, insert in flow, detach from flow.
            List<MenuItemModel> menu = base.GetExtraContextMenuItems(editor, locationX, locationY);
            // "Go to rule" appears only for rule conditions; it gets an action only when the
            // called rule resolves, otherwise it stays disabled.
            if (SplitCondition is RuleSplitCondition splitCondition) {
                ActionMenuItemModel item = new ActionMenuItemModel("Go to rule", null);
                Rule ruleMicroflow = splitCondition.RuleCall.Microflow;
                if (ruleMicroflow != null) {
                    item = new ActionMenuItemModel("Go to rule", () => DocumentUtil.Edit(ruleMicroflow));
                } else {
                    item.Enabled = false; // is not able to be registered in constructor (this occurs if the rule has been deleted)
                }
                menu.Add(item);
            }

            {
                ActionMenuItemModel item = new ActionMenuItemModel(
                    "Set error handling…",
                    () => {
                        FormSpecUtil.ShowEtoDialogInTransaction(new SetErrorHandlingForm(this), this, "set error handling");
                    }
                );
                menu.Add(item);
            }

            menu.Add(new SeparatorMenuItemModel(""));

            Debugger.Breakpoint.AddContextMenuItems(this, menu);

            {
                // Looks for a sequence flow lying under this decision's rectangle; the cast yields
                // null for any other flow kind.
                SequenceFlow foundFlow = GetMicroflow().FindFlowAt(GetRectangle()) as SequenceFlow;

                ActionMenuItemModel item1 = new ActionMenuItemModel(
                    "Insert in flow",
                    () => {
                        UndoManager.Do(Container, "insert decision in flow", () => foundFlow?.InsertExistingMicroflowObject(this));
                    },
                    null,
                    null,
                    Keys.None,
                    foundFlow != null &&
                        !GetOutgoingFlows().Contains(foundFlow) &&
                        !GetIncomingFlows().Contains(foundFlow)
                );

                menu.Add(item1);
            }

            {
                ActionMenuItemModel item = new ActionMenuItemModel("Detach from flow", DetachFromFlow, null, null, Keys.None, CanDetachFromFlow());
                menu.Add(item);
            }

            return menu;
        }

        /// <summary>
        /// At most one incoming sequence flow is allowed. With none, any sequence flow is accepted.
        /// With one, only that same flow is accepted again, and only if its origin sits in this
        /// decision's container. Annotation flows are always accepted.
        /// </summary>
        public override bool AcceptsIncomingFlow(Flow flow) {
            if (flow is AnnotationFlow) {
                return true;
            }

            if (!(flow is SequenceFlow seqFlow)) return false;

            List<SequenceFlow> incomingSequenceFlows = GetIncomingSequenceFlows();
            // If several incoming flows already exist, only the first of them is accepted.
            if (incomingSequenceFlows.Count > 0 && incomingSequenceFlows[0] != flow) return false;
            if (incomingSequenceFlows.Contains(seqFlow)) {
                if (seqFlow.Origin.Container != Container) return false;
                return true;
            }
            return incomingSequenceFlows.Count == 0;
        }

        public override bool AcceptsOutgoingFlow(Flow flow) {
            // Annotation flows may point into a decision but never start from one.
            if (flow is AnnotationFlow) {
                return false;
            }

            if (flow.Destination == null) return true; // when drawing start at SplitRelation: destination is null until user selects a destination
            // Outgoing flows may only lead to objects in the same container.
            return flow.Destination.Container == Container;
        }

        #endregion

        /// <summary>
        /// The expression context sees only the variables in scope at this decision.
        /// </summary>
        public IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes) {
            return GetMicroflow().CreateExpressionContext(ScopeVariables, expectedTypes);
        }

        #region ICopyable interface implementation

        public bool CanBeCopied() {
            return true;
        }

        public ICopyable GetCopy() {
            // The copy is made through Replicator into the current container.
            return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
        }

        #endregion

        public void Postprocess() {
            Breakpoint.PostprocessCondition(this);
        }

        /// <summary>
        /// Runs after insertion and fixes settings the new location does not allow. For example, a
        /// decision with Custom error handling pasted into a nanoflow is reset to the default type,
        /// because only Abort is allowed there. A rule condition is replaced with a new expression
        /// condition there as well.
        /// </summary>
        public void OnPostInsert() {
            if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType)) {
                ErrorHandlingType = DefaultErrorHandlingType;
            }
            if (IsInsideNanoflow && SplitCondition is RuleSplitCondition) {
                SplitCondition = new ExpressionSplitCondition(this);
            }
        }

        #region IHasUsages Members

        void IHasUsages.CollectUsages(AddUsageCallback addUsage) {
            var usages = new UsagesInfo(addUsage);
            Breakpoint.CollectUsages(this, usages);
        }

        #endregion

        #region IProblemProducer Members

        /// <summary>
        /// Checks run in order: error handling type, condition, breakpoint, loop restriction, then
        /// condition type. A wrong or unknown condition type skips the flow checks entirely.
        /// </summary>
        public override void Check(IProblems problems) {
            if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType)) {
                problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED).At(this);
            }
            SplitCondition.Check(problems);
            Breakpoint.Check(this, problems);

            // Container.Container being a LoopedActivity means the decision's object collection
            // sits inside a loop, where only the default error handling type passes.
            if (ErrorHandlingType != DefaultErrorHandlingType && Container.Container is LoopedActivity) {
                problems.AddError(ProblemDescriptions.CE0644__WRONG_ERROR_HANDLING_TYPE_INSIDE_LOOPED_ACTIVITY(DefaultErrorHandlingType.GetCaption())).At(this);
            }

            DataType conditionDataType = ConditionType;
            if (conditionDataType.IsKnown) {
                if (conditionDataType.Kind != DataTypeKind.Boolean
                    && conditionDataType.Kind != DataTypeKind.Enumeration) {
                    problems.AddError(ProblemDescriptions.CE0078__CONDITION_SHOULD_BE_OF_TYPE_BOOLEAN_OR_ENUMERATION_BUT_OF_TYPE(conditionDataType.ToString())).At(this);
                    // Once the type itself is wrong, case coverage cannot be judged, so CheckFlows
                    // is skipped.
                    return;
                }
                CheckFlows(problems);
            }
        }

        public List<CaseValue> FindCasesNotCovered() {
            // Error handler flows are excluded so their case values are not counted as covering a
            // case.
            IEnumerable<SequenceFlow> seqFlows = GetOutgoingSequenceFlows().Where((seqFlow) => {
                return !seqFlow.IsErrorHandler();
            });

            HashSet<CaseValue> usedCaseValues = seqFlows.Select(f => f.CaseValue).ToSet();
            // Keeps the order of GetCaseValues and returns an empty list whenever that set is
            // empty.
            return GetCaseValues().Where(v => !usedCaseValues.Contains(v)).ToList();
        }

        /// <summary>
        /// Returns at most one entry, and returns as soon as one is found.
        /// </summary>
        public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows() {
            List<MissingMicroflowObjectFlow> missingFlow = new List<MissingMicroflowObjectFlow>();

            List<SequenceFlow> outgoing = GetOutgoingSequenceFlows();
            List<SequenceFlow> errors = outgoing.Where(seqFlow => seqFlow.IsErrorHandler()).ToList();
            List<SequenceFlow> regulars = outgoing.Except(errors).ToList();

            // Unknown type with no regular flows still asks for one flow, since GetCaseValues
            // would be empty and the count test below could not trigger.
            if (ConditionType.Kind == DataTypeKind.Unknown && regulars.Count == 0) {
                // The user did not explicitly set a ConditionType. Invalid flow check will be performed. 
                missingFlow.Add(new MissingMicroflowObjectFlow());
                return missingFlow;
            }

            // Compares counts only: a Boolean with one regular flow gives 2 - 1 = 1 and reports a
            // missing flow. More flows than cases gives a negative number and is not reported
            // here.
            int unhandledCases = GetCaseValues().Count - regulars.Count;
            if (unhandledCases > 0) {
                missingFlow.Add(new MissingMicroflowObjectFlow());
                return missingFlow;
            }

            // A missing error handler flow is reported with the current error handling type, and
            // only when the regular flows exactly match the case count.
            if (ThrowsCustomError && errors.Count == 0 && unhandledCases == 0) {
                missingFlow.Add(new MissingMicroflowObjectFlow(ErrorHandlingType));
            }

            return missingFlow;
        }

        #endregion

        /// <summary>
        /// Adds one CE0079 error per uncovered case value, then CE0011 if custom error handling has
        /// no error handler flow.
        /// </summary>
        void CheckFlows(IProblems problems) {
            List<CaseValue> caseValuesNotHandled = FindCasesNotCovered();
            if (caseValuesNotHandled.Any()) {
                foreach (CaseValue value in caseValuesNotHandled) {
                    problems.AddError(ProblemDescriptions.CE0079___CONDITION_VALUE_SHOULD_BE_CONFIGURED_IN_PROPERTIES_FOR_OUTGOING_FLOW(value.ToString())).At(this);
                }
            }

            // Missing error handler
            if (ThrowsCustomError) {
                bool hasErrorHandler = GetOutgoingSequenceFlows().Any((seqFlow) => seqFlow.IsErrorHandler());
                if (!hasErrorHandler) {
                    problems.AddError(ProblemDescriptions.CE0011__IF_CUSTOM_ERROR_HANDLING_ENABLED_THERE_MUST_BE_OUTGOING_SEQUENCE_FLOW_SET_AS_ERROR_HANDLER).At(this);
                }
            }
        }

        #region IUseVariables Members

        public IEnumerable<Pointer<string>> Variables {
            get {
                // Combines the variables used by the condition with those used by the breakpoint
                // on this decision.
                return SplitCondition.Variables
                    .Concat(Breakpoint.GetVariables(this));
            }
        }

        #endregion

        #region ICanThrowError Members

        /// <summary>
        /// Both custom variants expect an outgoing flow marked as error handler; Rollback and Abort
        /// do not.
        /// </summary>
        public bool ThrowsCustomError => ErrorHandlingType == ErrorHandlingType.Custom || ErrorHandlingType == ErrorHandlingType.CustomWithoutRollBack;

        public ErrorHandlingType DefaultErrorHandlingType => MicroflowUtil.GetDefaultErrorHandlingType(this);

        /// <summary>
        /// A new list is built on each call. In a nanoflow only Abort is allowed, while in a
        /// microflow Abort is not among the options.
        /// </summary>
        public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes() {
            if (IsInsideNanoflow) {
                return new List<ErrorHandlingType> { ErrorHandlingType.Abort };
            } else {
                return new List<ErrorHandlingType> { ErrorHandlingType.Rollback, ErrorHandlingType.Custom, ErrorHandlingType.CustomWithoutRollBack };
            }
        }

        #endregion

        #region GraphicalObject

        [Browsable(false)]
        internal override bool IsResizable => true;

        /// <summary>
        /// Hit-testing uses the diamond, so clicks in the rectangle's corners miss the decision.
        /// </summary>
        public override bool Contains(Point point) {
            return GetPath(GetRectangle()).IsVisible(point);
        }

        public override GraphicsPath GetPath(Rectangle rect) {
            return StaticGetPath(rect);
        }

        /// <summary>
        /// Traces the diamond clockwise from top center through right middle, bottom center and
        /// left middle. For a rectangle at (0,0) of 90 by 60 the points are (45,0), (90,30),
        /// (45,60) and (0,30).
        /// </summary>
        public static GraphicsPath StaticGetPath(Rectangle rect) {
            GraphicsPath path = new GraphicsPath();
            Point middleX = new Point(rect.X + (rect.Width / 2), rect.Y + (rect.Height / 2));
            path.AddLine(middleX.X, rect.Top, rect.Right, middleX.Y);
            path.AddLine(rect.Right, middleX.Y, middleX.X, rect.Bottom);
            path.AddLine(middleX.X, rect.Bottom, rect.X, middleX.Y);
            path.AddLine(rect.X, middleX.Y, middleX.X, rect.Y);
            return path;
        }

        internal override Size DefaultSize => DEFAULT_SIZE;

        //this is static so that it can be used by the toolbox as well
        internal static void StaticDragDraw(
            Graphics g, 
            Rectangle rect, 
            string caption, 
            Color borderColor, 
            Color backgroundColor) {
            
            // The path is disposed after drawing; the border width is 2.
            using (GraphicsPath path = StaticGetPath(rect)) {
                g.DrawAndFillPath(path, borderColor, backgroundColor, 2, false);
                if (caption != "") { //special case for smaller size first screen tutorial
                    StringFormat drawFormat = new StringFormat {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center
                    };
                    // The caption box is inset by 5 on each side, so a 90 by 60 decision draws
                    // text in an 80 by 50 box, centred both ways.
                    Rectangle captionRect = new Rectangle(rect.X + 5, rect.Y + 5, rect.Width - 10, rect.Height - 10);
                    g.DrawString(caption, CaptionFont, CaptionBrush, captionRect, drawFormat);
                }
            }
        }

        public override void Draw(Graphics g, Size offset, HighlightInfo highlightInfo) {
            Rectangle rect = GetRectangle(offset);

            StaticDragDraw(g, rect, Caption, Color.FromArgb(252, 205, 142), Color.FromArgb(254, 240, 221));
            // Places the breakpoint image near the upper right edge. For a 90 by 60 rectangle at
            // (0,0): x = 90 - 22 - 8 = 60 and y = 15 - 8 = 7, using integer division.
            Breakpoint.DrawBreakpointImage(this, g, rect.Right - (rect.Width / 4) - 8, rect.Top + (rect.Height / 4) - 8);
        }

        public override Point GetProblemAnchor() {
            return GetProblemAnchor(GetRectangle());
        }

        /// <summary>
        /// The anchor is the midpoint, with integer division, between the points from GetTopCenter
        /// and GetMiddleRight, which lies on the upper right edge of the diamond.
        /// </summary>
        internal static Point GetProblemAnchor(Rectangle rect) {
            Point left = rect.GetTopCenter();
            Point right = rect.GetMiddleRight();
            return new Point((left.X + right.X) / 2, (left.Y + right.Y) / 2);
        }

        public override ICustomTypeDescriptor GetCustomProperties() {
            // The property grid is driven by the same form the edit dialog uses.
            return PropertiesControl.GetCustomTypeDescriptor(new ExclusiveSplitForm(this), this);
        }

        #endregion

        public ExclusiveSplit(IMicroflowObjectCollection container, Location relativeMiddlePoint)
            : base(container, relativeMiddlePoint) {
            // New decisions start with an expression condition, an empty caption, Rollback error
            // handling and empty documentation.
            _splitCondition = new UndoAware<SplitCondition>(this, new ExpressionSplitCondition(this), false);
            _caption = new UndoAware<string>(this, DEFAULT_CAPTION, false);
            _errorHandlingType = new UndoAware<ErrorHandlingType>(this, ErrorHandlingType.Rollback, false);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION, false);

            // The initial 90 by 60 size is stored through UndoManager.JustDo.
            UndoManager.JustDo(this, () => {
                var size = new Dimensions(DEFAULT_WIDTH, DEFAULT_HEIGHT);
                SizeStorage = size;
                return size;
            });
        }

        [UsedImplicitly]
        ExclusiveSplit(IMicroflowObjectCollection container) : this(container, Location.Empty) {
        }

        [ModelProperty("SplitCondition", RetentionType.Required, SdkName = "splitCondition")]
        public SplitCondition SplitCondition {
            get { return _splitCondition.Value; }
            // Null is rejected before storing. The condition's Container is then pointed at this
            // decision, so a condition taken from elsewhere is re-parented here.
            set {
                if (value == null) {
                    throw new ArgumentNullException(nameof(value));
                }
                _splitCondition.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("Caption", RetentionType.Required, SdkName = "caption")]
        public string Caption {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty("ErrorHandlingType", RetentionType.Required, SdkName = "errorHandlingType")]
        public ErrorHandlingType ErrorHandlingType {
            get { return _errorHandlingType.Value; }
            set { _errorHandlingType.Value = value; }
        }
        
        [ModelProperty("Documentation", RetentionType.Optional, SdkName = "documentation")]
        public string Documentation {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        public override string GetHelpPageName() {
            // Names the help page opened for decisions.
            return "decisions";
        }
    }
}
