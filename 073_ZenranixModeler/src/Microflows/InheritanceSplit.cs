/*
 * Models the object type decision in a microflow, which branches on the runtime entity type of one
 * object variable from scope. The split variable name is resolved against ScopeVariables to get
 * the condition type, and its entity's specializations, plus an empty case, give the allowed
 * outgoing case values. Check and GetCaseValueProblem compare the outgoing sequence flows against
 * that set, and flow acceptance limits the split to one incoming sequence flow. Shape, default
 * size and drawing come from ExclusiveSplit, so both decision kinds look alike. Properties are
 * held in UndoAware wrappers so that edits can be undone.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows.Flows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.DockControls;
using Zenranix.Common;
using Zenranix.Modeler.Projects.Postprocessing;
using Windows = System.Windows.Forms;

namespace Zenranix.Modeler.Microflows
{
    [UINameAttribute("Object type decision")]
    [ModelClassAttribute("Microflows", "InheritanceSplit", SdkName = "Microflows$InheritanceSplit")]
    public sealed class InheritanceSplit : MicroflowObject, ISplit, ICopyable, IHasUsages, IPostprocess, IUseVariables
    {
        public const string DEFAULT_SPLIT_VARIABLE_NAME = "";
        public const string DEFAULT_CAPTION = "";
        public const string DEFAULT_DOCUMENTATION = "";
        private readonly UndoAware<string> _splitVariableName;
        private readonly UndoAware<string> _caption;
        private readonly UndoAware<string> _documentation;

        [UINamePropertyAttribute]
        public string Name
        {
            get { return Caption; }
        }

        /// <summary>
        /// Looks up the scope variable whose name equals SplitVariableName and yields its data
        /// type, or DataType.Unknown when no such variable is in scope.
        /// </summary>
        public DataType ConditionType
        {
            get
            {
                var variable = ScopeVariables.Find(v => v.Name == SplitVariableName);
                return variable != null ? variable.DataType : DataType.Unknown;
            }
        }

        public override ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new InheritanceSplitForm(this), this);
        }

        /// <summary>
        /// Returns an empty set unless the condition is object-typed and its entity resolves;
        /// otherwise one InheritanceCase per specialization (the entity included) plus a null case
        /// for the empty value.
        /// </summary>
        public HashSet<CaseValue> GetCaseValues()
        {
            var r = new HashSet<CaseValue>();
            if (ConditionType.IsObject)
            {
                var entity = IdentifierUtil.Resolve<IEntity>(ConditionType.EntityId, this);
                if (entity != null)
                {
                    foreach (var spec in entity.SortedSpecializationsIncludingSelf())
                    {
                        r.Add(new InheritanceCase(spec.Identifier));
                    }
                    r.Add(new InheritanceCase(null));
                }
            }
            return r;
        }

        internal override void EditProperties()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new InheritanceSplitForm(this), this, "change properties");
        }

        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var items = base.GetExtraContextMenuItems(editor, locationX, locationY);

            Breakpoint.AddContextMenuItems(this, items);

            // The flow under the split's rectangle is found once, when the menu is built, and the
            // insert action reuses it later.
            var foundFlow = GetMicroflow().FindFlowAt(GetRectangle(), null) as SequenceFlow;
            var insertItem = new ActionMenuItemModel("Insert in flow", () =>
            {
                UndoManager.Do(Container, "insert split in flow", () =>
                {
                    if (null != foundFlow)
                        foundFlow.InsertExistingMicroflowObject(this);
                });
            }, enabled: foundFlow != null && !GetOutgoingFlows().Contains(foundFlow) && !GetIncomingFlows().Contains(foundFlow));
            items.Add(insertItem);
            var detachItem = new ActionMenuItemModel("Detach from flow", DetachFromFlow, enabled: CanDetachFromFlow());
            items.Add(detachItem);

            return items;
        }

        /// <summary>
        /// Annotation flows are always accepted and other non-sequence flows are refused. A
        /// sequence flow already attached is kept only while its origin is in the same container. A
        /// new one is accepted only while there is no incoming sequence flow yet; with one in
        /// place, a second is refused.
        /// </summary>
        public override bool AcceptsIncomingFlow(Flow flow)
        {
            if (flow is AnnotationFlow)
            {
                return true;
            }

            var seqFlow = flow as SequenceFlow;
            var incomingFlows = GetIncomingSequenceFlows();
            if (null == seqFlow)
            {
                return false;
            }
            if (incomingFlows.Contains(seqFlow))
            {
                if (seqFlow.Origin.Container != Container)
                {
                    return false;
                }
            }
            else if (incomingFlows.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Annotation flows may not leave the split; a flow with no destination yet is allowed, and
        /// a connected one only when its destination shares this split's container.
        /// </summary>
        public override bool AcceptsOutgoingFlow(Flow flow)
        {
            if (flow is AnnotationFlow)
            {
                return false;
            }

            if (flow.Destination == null)
            {
                return true;
            }

            if (flow.Destination.Container != Container)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns no problem when the condition is not object-typed or its entity does not
        /// resolve; a value that is not an InheritanceCase gives CE0772.
        /// </summary>
        public Option<ProblemDescription> GetCaseValueProblem(CaseValue caseValue)
        {
            if (!ConditionType.IsObject)
            {
                return Option.None;
            }

            var ic = caseValue as InheritanceCase;
            if (null == ic)
            {
                return ProblemDescriptions.CE0772__SELECTED_VALUE_NOT_VALID;
            }

            var entity = IdentifierUtil.Resolve<IEntity>(ConditionType.EntityId, this);
            if (entity == null)
            {
                return Option.None;
            }

            var flows = GetOutgoingSequenceFlows();
            // Despite its name, this flag records whether one outgoing flow with this case value
            // has already been seen; a second match returns CE0771. Because this runs before the
            // null check, two flows for the empty case are reported as well.
            bool haveEmpty = false;
            foreach (var f in flows)
            {
                if (f.CaseValue.Equals(caseValue))
                {
                    if (haveEmpty)
                    {
                        return ProblemDescriptions.CE0771__VALUE_ALREADY_HANDLED_BY_ANOTHER_SEQUENCE_FLOW;
                    }
                    haveEmpty = true;
                }
            }

            if (ic.Value == null)
            {
                return Option.None;
            }

            // A case naming an entity outside the condition entity's specializations (the entity
            // included) gives CE0774 with the condition entity's identifier.
            var spec = IdentifierUtil.Resolve<IEntity>(ic.Value, this);
            if (!entity.SpecializationsIncludingSelf().Contains(spec))
            {
                return ProblemDescriptions.CE0774__VALUE_IS_NOT_ENTITY(ConditionType.EntityId.ToString());
            }

            return Option.None;
        }

        public override IReadOnlyList<MissingMicroflowObjectFlow> GatherMissingFlows()
        {
            var missingFlows = new List<MissingMicroflowObjectFlow>();
            // When the call with true returns no flows, a single MissingMicroflowObjectFlow is
            // reported; otherwise the list stays empty.
            var emptyCaseFlows = GetOutgoingSequenceFlows(true);
            if (emptyCaseFlows.Count == 0)
            {
                missingFlows.Add(new MissingMicroflowObjectFlow());
            }
            return missingFlows;
        }

        /// <summary>
        /// Exposes the split variable name as a read/write pointer, followed by the breakpoint's
        /// variables, so callers can read and rewrite every variable name this split refers to.
        /// </summary>
        public IEnumerable<Pointer<string>> Variables
        {
            get
            {
                return PointerUtil.New(() => SplitVariableName, v => SplitVariableName = v)
                    .Singleton()
                    .Concat(Breakpoint.GetVariables(this));
            }
        }

        public bool CanBeCopied()
        {
            return true;
        }

        public ICopyable GetCopy()
        {
            return Replicator.MakeCopy(this, Container, typeof(MicroflowObjectCollection));
        }

        public void Postprocess()
        {
            Breakpoint.PostprocessCondition(this);
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            var usages = new UsagesInfo(addUsage);
            Breakpoint.CollectUsages(this, usages);
        }

        public override void Check(IProblems problems)
        {
            if (SplitVariableName == "")
            {
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
            }
            else
            {
                // Each failure below stops the check at once, so a missing or non-object variable
                // gives exactly one error.
                var variable = ScopeVariables.Find(v => v.Name == SplitVariableName);
                if (variable == null)
                {
                    problems.AddError(ProblemDescriptions.CE0087__DOESNT_EXIST(SplitVariableName)).At(this);
                    return;
                }
                if (variable.DataType.Kind != DataTypeKind.Object)
                {
                    problems.AddError(ProblemDescriptions.CE0088__MUST_BE_OF_TYPE_OBJECT(SplitVariableName)).At(this);
                    return;
                }
                var entity = IdentifierUtil.Resolve<IEntity>(variable.DataType.EntityId, this);
                if (entity == null)
                {
                    return;
                }

                var flows = GetOutgoingSequenceFlows();

                // Starts from the condition entity and all its specializations; every configured
                // case removes its entity and that entity's specializations, and whatever remains
                // is reported as unhandled.
                List<IEntity> advisoryList = entity.SpecializationsIncludingSelf();

                var haveEmpty = false;
                // Example: entity A with specializations B and C, and flows for B and for the
                // empty case. The list starts as A, B, C; the B case removes B; A and C remain and
                // each yield CE0090. Without the empty case flow, CE0089 would be added as well.
                foreach (var icase in flows.Select(f => f.CaseValue).OfType<InheritanceCase>())
                {
                    var v = icase.Value;
                    if (v == null)
                    {
                        haveEmpty = true;
                        continue;
                    }

                    var spec = IdentifierUtil.Resolve<IEntity>(v, this);
                    if (spec != null)
                    {
                        foreach (var e in spec.SpecializationsIncludingSelf())
                        {
                            advisoryList.Remove(e);
                        }
                    }
                }

                if (!haveEmpty)
                {
                    problems.AddError(ProblemDescriptions.CE0089__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW("(empty)")).At(this);
                }

                foreach (var spec in advisoryList)
                {
                    problems.AddError(ProblemDescriptions.CE0090__VALUE_SHOULD_BE_CONFIGURED_FOR_OUTGOING_FLOW(spec.Identifier.ToString())).At(this);
                }
            }
            Breakpoint.Check(this, problems);
        }

        [Browsable(false)]
        internal override bool IsResizable
        {
            get { return true; }
        }

        /// <summary>
        /// Hit-testing uses the drawn shape rather than the bounding rectangle, so clicks in the
        /// corners outside the shape miss the split.
        /// </summary>
        public override bool Contains(Point point)
        {
            return GetPath(GetRectangle()).IsVisible(point);
        }

        public override GraphicsPath GetPath(Rectangle rect)
        {
            return ExclusiveSplit.StaticGetPath(rect);
        }

        internal override Size DefaultSize
        {
            get { return ExclusiveSplit.DEFAULT_SIZE; }
        }
        
        /// <summary>
        /// Draws the shared split shape with this decision's colors and caption, then places the
        /// breakpoint image near the upper right. Example: bounds 90 by 60 at the origin give x =
        /// 90 - 22 - 8 = 60 (integer division) and y = 0 + 15 - 8 = 7.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, Size offset, HighlightInfo highlightInfo)
        {
            Rectangle bounds = GetRectangle(offset);
            Color fillColor = Color.FromArgb(186, 228, 128);
            Color gradColor = Color.FromArgb(235, 247, 217);
            ExclusiveSplit.StaticDragDraw(g, bounds, Caption, fillColor, gradColor);
            Breakpoint.DrawBreakpointImage(this, g, bounds.Right - bounds.Width / 4 - 8, bounds.Top + bounds.Height / 4 - 8);
        }

        public override Point GetProblemAnchor()
        {
            return ExclusiveSplit.GetProblemAnchor(GetRectangle());
        }

        public InheritanceSplit(IMicroflowObjectCollection container, Zenranix.Modeler.Common.Location relativeMiddlePoint) 
            : base(container, relativeMiddlePoint)
        {
            _splitVariableName = new UndoAware<string>(this, DEFAULT_SPLIT_VARIABLE_NAME);
            _caption = new UndoAware<string>(this, DEFAULT_CAPTION);
            _documentation = new UndoAware<string>(this, DEFAULT_DOCUMENTATION);

            // The initial 90 by 60 size is set through UndoManager.JustDo, which stores it in
            // SizeStorage and returns it.
            UndoManager.JustDo(this, () =>
            {
                var defaultSizeStorage = new Dimensions(90, 60);
                SizeStorage = defaultSizeStorage;
                return defaultSizeStorage;
            });
        }

        /// <summary>
        /// Chains to the main constructor with Location.Empty as the middle point.
        /// </summary>
        [UsedImplicitly]
        private InheritanceSplit(IMicroflowObjectCollection container) : this(container, Zenranix.Modeler.Common.Location.Empty)
        {
        }

        [ModelPropertyAttribute("SplitVariableName", RetentionType.Default, SdkName = "splitVariableName")]
        public string SplitVariableName
        {
            get { return _splitVariableName.Value; }
            set { _splitVariableName.Value = value; }
        }

        [ModelPropertyAttribute("Caption", RetentionType.Default, SdkName = "caption")]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelPropertyAttribute("Documentation", RetentionType.Model, SdkName = "documentation")]
        public string Documentation
        {
            get { return _documentation.Value; }
            set { _documentation.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "object-type-decision";
        }
    }

    /// <summary>
    /// Builds the properties dialog: a Caption text box and an input part whose choices are limited
    /// to object-typed scope variables.
    /// </summary>
    class InheritanceSplitForm : DefaultFormSpec
    {
        readonly InheritanceSplit split;
        readonly Microflows.Actions.InputVariableFormPart inputVariableFormPart;

        public InheritanceSplitForm(InheritanceSplit split)
        {
            this.split = split;
            var objectVariables = split.ScopeVariables.Where(v => v.DataType.IsObject);
            // The pointer writes straight into split.SplitVariableName, so choosing a variable in
            // the form changes the split itself.
            inputVariableFormPart = new Microflows.Actions.InputVariableFormPart(split.ScopeVariables, objectVariables, PointerUtil.New(() => split.SplitVariableName, v => split.SplitVariableName = v));
        }

        public override string Title
        {
            get { return "Object Type Decision"; }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // The caption is the form's default property, edited in a three-line text box.
            grp.AddGroupBox("Common").AddMultilineTextBox("Caption", 3)
                .Get(() => split.Caption).Set(v => split.Caption = v).MakeDefaultProperty();
            
            inputVariableFormPart.CollectControls(grp.AddGroupBox("Input"), "Object");
        }

        public override string HelpPageName
        {
            get { return split.GetHelpPageName(); }
        }
    }
}
