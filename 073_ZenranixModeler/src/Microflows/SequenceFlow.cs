/*
 * Models a microflow sequence flow, a directed curved arrow between two microflow objects that
 * carries a case value when it leaves a split and can be marked as the error handler of an origin
 * that throws errors. Case value and error-handler flag are kept in undo-aware fields; changing
 * either, or changing the origin, reruns FixCaseValues so that a lone unlabelled flow out of a
 * split takes the only case value still free. Drawing, problem checks, the context menu and the
 * property form all read these two values. Inserting an object splits the flow in two: this flow
 * is redirected to the new object and a new flow runs on to the old destination.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Microflows.Analytics;
using Zenranix.Modeler.Microflows.EditStates;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.PropertyGrid;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Sequence flow between two microflow objects; the drawing pens and icons are static and
    /// shared by every instance, while the conflict state is set from outside through SetConflict.
    /// </summary>
    [SelectableElement]
    [ModelClass("Microflows", "SequenceFlow", SdkName = "Microflows$SequenceFlow")]
    public sealed class SequenceFlow : Flow, IHasUsages, IConfigurableByUser
    {
        /// <summary>
        /// Pixels of space kept between the label text and its border on each side, so the label
        /// rectangle is four pixels wider and taller than the measured text.
        /// </summary>
        private const int LABEL_TEXT_PADDING = 2;
        private static readonly Pen linePen = new Pen(Brushes.Black);
        private static readonly Pen selectedLinePen = new Pen(ColorScheme.Border.Selection, 2);
        private static readonly Pen highlightPen = new Pen(ColorScheme.Border.Hover, 2);
        private static readonly Pen errorPen = new Pen(Brushes.Red, 2);
        private static readonly Image errorIcon = Icons.Error_Unscaled;
        private static readonly Image errorContinueIcon = Icons.ErrorContinue_Unscaled;
        /// <summary>
        /// Conflict set by SetConflict; a NormalFlowToErrorFlow conflict makes GetFlowProblem
        /// report an error, and an ErrorFlowToNormalFlow conflict makes GetFlowWarning report a
        /// warning.
        /// </summary>
        private FlowConflict flowConflict;
        public const bool DEFAULT_IS_ERROR_HANDLER = false;

        #region Model

        /// <summary>
        /// Undo-aware holder for the case value; it starts as a NoCase, so CaseValue is never null
        /// once constructed.
        /// </summary>
        private readonly UndoAware<CaseValue> _caseValue;

        [ModelProperty("NewCaseValue", RetentionType.ContainedDocument, SdkName = "caseValue")]
        private CaseValue CaseValueStorage
        {
            get { return this._caseValue.Value; }
            set
            {
                // Null is rejected because a flow with no case is represented by a NoCase object,
                // and every reader calls methods on the value.
                if (value == null) throw new ArgumentNullException(nameof(value));
                this._caseValue.Value = value;
                // The case value is owned by the flow that stores it, so its container is set to
                // this flow on every assignment.
                value.Container = this;
            }
        }

        /// <summary>
        /// Stored error-handler flag; it is only effective while the origin throws a custom error,
        /// as IsErrorHandler checks.
        /// </summary>
        private readonly UndoAware<bool> _isErrorHandler;

        [ModelProperty("IsErrorHandler", RetentionType.ContainedDocument, SdkName = "isErrorHandler")]
        private bool IsErrorHandlerStorage
        {
            get { return this._isErrorHandler.Value; }
            set { this._isErrorHandler.Value = value; }
        }

        public SequenceFlow(MicroflowBase container, IMicroflowObject origin, IMicroflowObject destination, int originConnIndex, int destinationConnIndex) : base(container, origin, destination, originConnIndex, destinationConnIndex)
        {
            // Both fields start with their defaults: no case and not an error handler.
            this._caseValue = new UndoAware<CaseValue>(this, new NoCase(), false);
            this._isErrorHandler = new UndoAware<bool>(this, DEFAULT_IS_ERROR_HANDLER, false);
        }

        /// <summary>
        /// A flow from the first connection slot of origin to the first of destination (the fixers
        /// that add flows of their own).
        /// </summary>
        public SequenceFlow(MicroflowBase container, IMicroflowObject origin, IMicroflowObject destination) : this(container, origin, destination, 0, 0)
        {
        }

        /// <summary>
        /// Builds a flow with no origin or destination yet, using slot 0 at both ends.
        /// </summary>
        [UsedImplicitly]
        private SequenceFlow(MicroflowBase container) : this (container, null, null, 0, 0)
        {
        }

        #endregion

        #region Custom properties

        public CaseValue CaseValue
        {
            get { return this.CaseValueStorage; }
            set { SetCaseValue(value); }
        }

        /// <summary>
        /// Makes this flow the only flagged error handler among the origin's outgoing flows. The
        /// case value is replaced by NoCase since an error-handling flow has no condition value,
        /// and every sibling flow has its flag cleared. The writes are not wrapped here; the
        /// context menu runs this inside UndoManager.Do.
        /// </summary>
        public void SetAsErrorHandler()
        {
            CaseValueStorage = new NoCase();
            IsErrorHandlerStorage = true;
            foreach (var sequenceFlow in this.Origin.GetOutgoingSequenceFlows())
            {
                if (sequenceFlow != this)
                {
                    sequenceFlow.UnsetAsErrorHandler();
                }
            }
        }

        internal void UnsetAsErrorHandler()
        {
            IsErrorHandlerStorage = false;
        }

        /// <summary>
        /// Effective status: true only when the flag is stored and the origin is an ICanThrowError
        /// whose ThrowsCustomError is set. For example, a flagged flow whose origin stops throwing
        /// a custom error reports false while the flag itself stays stored.
        /// </summary>
        public bool IsErrorHandler()
        {
            if (IsErrorHandlerStorage)
            {
                var origin = Origin as ICanThrowError;
                if (origin != null)
                {
                    return origin.ThrowsCustomError;
                }
            }
            return false;
        }

        /// <summary>
        /// The stored flag alone, whatever the origin now does (the error handling conversion clears the ones left over).
        /// </summary>
        internal bool InternalIsErrorHandler()
        {
            return IsErrorHandlerStorage;
        }

        #endregion

        internal void SetConflict(FlowConflict conflict)
        {
            this.flowConflict = conflict;
        }

        #region Draw
        protected override Pen NormalPen
        {
            get { return linePen; }
        }

        protected override Pen SelectedPen
        {
            get { return selectedLinePen; }
        }

        protected override Pen HighlightPen
        {
            get { return highlightPen; }
        }

        protected override Pen ErrorPen
        {
            get { return errorPen; }
        }

        internal override Brush ArrowHeadBrush
        {
            get { return Brushes.Black; }
        }

        internal override bool ClosedArrowHead { get { return true; } }
        internal override bool IsCurved { get { return true; } }

        protected override bool IsDirectional
        {
            get { return true; }
        }
        #endregion

        #region Custom methods

        public override void SetOrigin(IMicroflowObject newOrigin, int connectionIndex)
        {
            // Runs the change as one undoable step against the containing microflow.
            UndoManager.Do(this.Container, "change origin of flow", () => SetOriginHelper(newOrigin, connectionIndex));
        }

        private void SetOriginHelper(IMicroflowObject newOrigin, int connectionIndex)
        {
            // The flag belonged to the old origin, so it is cleared when the origin really changes
            // and kept when the same origin is set again with another slot.
            if (newOrigin != this.Origin)
            {
                this.IsErrorHandlerStorage = false;
            }
            base.SetOrigin(newOrigin, connectionIndex);
            // Case values are refitted against the new origin, which may be a split with its own
            // set of values.
            FixCaseValues();
        }

        private void SetCaseValue(CaseValue newCaseValue)
        {
            // The whole change, including any return value filled in on an end event and any case
            // value moved by FixCaseValues, is recorded as one property change named "case value".
            UndoManager.PropDo(this, "case value", () =>
                                                       {
                                                           this.CaseValueStorage = newCaseValue;
                                                           // When a decision leads straight to an end event
                                                           // that has no return value yet, that return value is
                                                           // filled in from the enumeration case; an existing
                                                           // return value is never replaced.
                                                           if (Origin is ExclusiveSplit)
                                                           {
                                                               var endEvent = Destination as EndEvent;
                                                               if (endEvent != null)
                                                               {
                                                                   var microflowReturnType = this.Container.ReturnType;
                                                                   var enumerationCase = newCaseValue as EnumerationCase;
                                                                   if (enumerationCase != null && endEvent.ReturnValue == null)
                                                                   {
                                                                       if (microflowReturnType.Kind == DataTypeKind.Boolean)
                                                                       {
                                                                           // For a Boolean microflow the case text itself
                                                                           // becomes the return expression.
                                                                           endEvent.ReturnValue = MicroflowExpression.FromString(enumerationCase.Value);
                                                                       }
                                                                       else if (microflowReturnType.Kind == DataTypeKind.Enumeration && microflowReturnType.EnumerationId != null)
                                                                       {
                                                                           // For an enumeration return type the case text is
                                                                           // looked up among the enumeration's values, and
                                                                           // nothing is set if the enumeration cannot be
                                                                           // resolved or has no such value.
                                                                           var enumerationValue = IdentifierUtil.Resolve<IEnumeration>(microflowReturnType.EnumerationId, this)?.FindValue(enumerationCase.Value);
                                                                           if (enumerationValue != null)
                                                                           {
                                                                               endEvent.ReturnValue = MicroflowExpression.FromString(enumerationValue.ToExpressionString());
                                                                           }
                                                                       }
                                                                   }
                                                               }
                                                           }

                                                           this.FixCaseValues();
                                                       });
        }

        /// <summary>
        /// Gives the split's single unlabelled outgoing flow the one case value no other flow has
        /// taken. For example, a decision with values true and false, one flow labelled true and
        /// one labelled NoCase: the remaining set is {false}, so the NoCase flow gets false.
        /// Nothing happens when the origin is not a split, when no flow or more than one flow has
        /// NoCase, or when zero or several values remain free.
        /// </summary>
        public void FixCaseValues()
        {
            var unboxedSplit = Origin as ISplit;
            if (unboxedSplit == null)
            {
                return;
            }
            // Flows that currently act as error handlers are left out, as they carry no condition
            // value.
            var outgoingFlows = unboxedSplit.GetOutgoingSequenceFlows().Where(f => !f.IsErrorHandler()).ToSet();
            // Split values minus those already assigned, which leaves the values still free
            // despite the variable name.
            var usedCaseValues = unboxedSplit.GetCaseValues().Except(outgoingFlows.Select(f => f.CaseValue)).ToSet();
            var noCaseFlows = outgoingFlows.Where(f => f.CaseValue is NoCase).ToSet();
            SequenceFlow noCaseFlow = noCaseFlows.Count == 1 ? noCaseFlows.First() : null;
            if (noCaseFlow == null)
            {
                return;
            }
            if (usedCaseValues.Count == 1)
            {
                // This assignment goes through SetCaseValue, which calls FixCaseValues again; that
                // call stops at once because no NoCase flow is left.
                noCaseFlow.CaseValue = usedCaseValues.First();
            }
        }

        /// <summary>
        /// Opens the case-value dialog only for flows leaving a split, and only once the split has
        /// a known condition type, since the choices come from that condition.
        /// </summary>
        public override void OnDoubleClick()
        {
            var unboxedSplit = Origin as ISplit;
            if (unboxedSplit == null)
            {
                return;
            }

            if (unboxedSplit.ConditionType.IsUnknown)
            {
                Dialogs.Error("Please set the split condition first.");
            }
            else
            {
                // The dialog is shown inside a transaction named "edit sequence flow", so its
                // edits are applied as one unit.
                FormSpecUtil.ShowEtoDialogInTransaction(new SequenceFlowForm(this), this, "edit sequence flow");
            }
        }

        /// <summary>
        /// Reports a usage only when an object type decision leads into this flow with an
        /// inheritance case, registering the case's value as used by this flow.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            var usages = new UsagesInfo(addUsage);
            var unboxedSplit = Origin as InheritanceSplit;
            if (unboxedSplit != null)
            {
                var unboxedValue = CaseValue as InheritanceCase;
                if (unboxedValue != null)
                {
                    usages.AddUsage(this, unboxedValue.Value, "");
                }
            }
        }

        /// <summary>
        /// Checks in a fixed order and returns the first hit: the base flow problem, then a
        /// normal-to-error conflict, then the split's verdict on the case value. Error handlers
        /// skip the case-value check because they have no condition value.
        /// </summary>
        public override Option<ProblemDescription> GetFlowProblem()
        {
            var flowProblem = base.GetFlowProblem();
            if (flowProblem.HasValue)
            {
                return flowProblem;
            }
            if (this.flowConflict == FlowConflict.NormalFlowToErrorFlow)
            {
                return ProblemDescriptions.CE0710__MAIN_FLOW_CANNOT_JOIN_ERROR_FLOW_OR_END_IN_ERROR_EVENT;
            }
            if (this.IsErrorHandler())
            {
                return Option.None;
            }
            ISplit unboxedSplit = Origin as ISplit;
            if (unboxedSplit != null)
            {
                return unboxedSplit.GetCaseValueProblem(CaseValue);
            }

            return Option.None;
        }

        /// <summary>
        /// Base warnings come first; otherwise an error-to-normal conflict yields its warning.
        /// </summary>
        protected override Option<ProblemDescription> GetFlowWarning()
        {
            var flowProblem = base.GetFlowWarning();
            if (flowProblem.HasValue)
            {
                return flowProblem;
            }
            if (this.flowConflict == FlowConflict.ErrorFlowToNormalFlow)
            {
                return ProblemDescriptions.CE0711__FLOW_ORIGINATING_FROM_ERROR_HANDLER_WITH_ROLLBACK_SHOULD_NOT_RETURN_TO_MAIN_FLOW;
            }

            return Option.None;
        }

        /// <summary>
        /// The error is added only when present, and the warning is attached to this flow so it
        /// points at it.
        /// </summary>
        public override void Check(IProblems problems)
        {
            problems.AddErrorIfHasValue(GetFlowProblem());
            var warning = GetFlowWarning();
            if (warning.HasValue)
            {
                problems.AddWarning(warning.Value).At(this);
            }
        }

        /// <summary>
        /// Draws the line through the base class, then the case label and the error-handling badge.
        /// newOrigin is the origin being drawn, which may differ from Origin while the end is being
        /// moved.
        /// </summary>
        protected override void Draw(Graphics g, IMicroflowObject newOrigin, Point originPoint, Size originBezier, Point destinationPoint,
            Size destinationBezier, bool drawBeziers, Pen drawPen)
        {
            base.Draw(g, newOrigin, originPoint, originBezier, destinationPoint, destinationBezier, drawBeziers, drawPen);
            // Only decisions and object type decisions get a label, and no label is drawn while
            // the case is NoCase.
            if (newOrigin is ExclusiveSplit || newOrigin is InheritanceSplit)
            {
                if (!(CaseValue is NoCase))
                {
                    Point middlePoint = GetMiddlePoint(originPoint, originBezier, destinationPoint, destinationBezier);
                    DrawLabel(g, middlePoint, CaseValue.ToString());
                }
            }

            var errorHandler = newOrigin as ICanThrowError;
            // Badges are drawn only for the real origin and never when its error handling is
            // Rollback.
            if (errorHandler != null && newOrigin == Origin && errorHandler.ErrorHandlingType != ErrorHandlingType.Rollback)
            {
                // The effective error handler gets the Custom icon under Custom handling and the
                // continue icon otherwise; under Continue handling any flow that is not the error
                // handler still gets the continue icon.
                if (errorHandler.ThrowsCustomError && IsErrorHandler())
                {
                    DrawErrorHandlingIcon(g, originPoint, errorHandler.ErrorHandlingType == ErrorHandlingType.Custom ? errorIcon : errorContinueIcon);
                }
                else if (errorHandler.ErrorHandlingType == ErrorHandlingType.Continue)
                {
                    DrawErrorHandlingIcon(g, originPoint, errorContinueIcon);
                }
            }
        }

        /// <summary>
        /// Draws a white box with a black border centred on the point, with the caption inside it
        /// offset by the padding.
        /// </summary>
        private static void DrawLabel(Graphics g, Point point, string caption)
        {
            var captionSize = g.MeasureString(caption, MicroflowObject.CaptionFont);
            var rect = GetLabelRectangle(point, captionSize);
            g.FillRectangle(Brushes.White, rect);
            g.DrawRectangle(linePen, rect);
            g.DrawString(caption, MicroflowObject.CaptionFont, MicroflowObject.CaptionBrush, rect.X + LABEL_TEXT_PADDING, rect.Y + LABEL_TEXT_PADDING);
        }

        /// <summary>
        /// Centres a box on the point, with the measured size truncated to whole pixels and the
        /// padding added to both sides. For example, point (100,50) and size 40.7 by 13.2 give
        /// width 44, height 17 and a rectangle at (78,42), since 17/2 is 8 in integer division.
        /// </summary>
        public static Rectangle GetLabelRectangle(Point point, SizeF labelSize)
        {
            var width = (int)labelSize.Width + LABEL_TEXT_PADDING * 2;
            var height = (int)labelSize.Height + LABEL_TEXT_PADDING * 2;
            return new Rectangle(point.X - width / 2, point.Y - height / 2, width, height);
        }

        /// <summary>
        /// Draws an 18 by 18 filled circle from the origin point, then the icon with its top-left 7
        /// pixels up and left of that point.
        /// </summary>
        public static void DrawErrorHandlingIcon(Graphics g, Point originPoint, Image img)
        {
            var rectangle = Util.GetRectangle(originPoint, new Size(18, 18));
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(rectangle);
                g.DrawAndFillPath(path, Color.FromArgb(249, 192, 122), false);
            }
            g.DrawImage(img, new Point(originPoint.X - 7, originPoint.Y - 7));
        }
        #endregion

        #region Documentation
        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
        #endregion

        #region Context menu
        /// <summary>
        /// Builds the flow's context menu: condition value choices for split origins, a "Set as
        /// error handler" action where the origin allows it, then an Insert submenu and a bezier
        /// reset action.
        /// </summary>
        public override List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            var newItemLocation = new Location(locationX, locationY);

            var items = new List<MenuItemModel>();

            var split = Origin as ISplit;
            if (split != null)
            {
                if (IsErrorHandler())
                {
                    items.Add(new MenuItemModel ("Condition value")
                    {
                        Enabled = false,
                        ToolTip = "An error handling sequence flow has no condition value."
                    });
                }
                else
                {
                    // Each choice sets CaseValue, which runs the undoable SetCaseValue; with no
                    // values the item is shown disabled and asks for the split condition.
                    var values = split.GetCaseValues().Select(value => new ActionMenuItemModel(value.ToString(), () => CaseValue = value)).ToList();
                    items.Add(values.Count != 0
                        ? new SubMenuItemModel("Condition value", values)
                        : new MenuItemModel("Condition value") { Enabled = false, ToolTip = "Please set the split condition first." });
                }
            }

            var checkpoint = Origin as ICanThrowError;
            // The raw stored flag is checked here rather than IsErrorHandler, so the action is
            // hidden whenever the flag is already set.
            if (checkpoint != null && checkpoint.ThrowsCustomError && !this._isErrorHandler.Value)
            {
                var setError = new ActionMenuItemModel("Set as error handler", () =>
                {
                    UndoManager.Do(this.Container, "set flow as error handler", () => this.SetAsErrorHandler());
                });
                items.Add(setError);
            }

            // The separator is added only when there are items above it.
            if (items.Count != 0)
            {
                items.Add(new SeparatorMenuItemModel());
            }
            items.Add(new SubMenuItemModel("Insert", GetInsertOtherObjectMenuItems(newItemLocation, editor)));

            // Restores both control vectors to the defaults their objects give for the connected
            // slots, as one undoable step.
            var resetBezierPoints = new ActionMenuItemModel("Reset bezier points", () => UndoManager.Do(this, "reset bezier points", () =>
            {
                DestinationBezierVector = Destination.DefaultBezierVector(DestinationConnectionIndex);
                OriginBezierVector = Origin.DefaultBezierVector(OriginConnectionIndex);
            }));
            items.Add(resetBezierPoints);
            return items;
        }

        public override ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new SequenceFlowForm(this), this);
        }

        /// <summary>
        /// Builds the action an Insert menu item runs inside its undo step: create the object,
        /// select it alone and report its creation to the analytics manager.
        /// </summary>
        private Action CreateContextMenuInsertAction(Func<MicroflowObject> createMicroflowObject, ISelectionHandler selectionHandler)
        {
            return () =>
            {
                var microflowObject = createMicroflowObject();
                selectionHandler.Selection.Set(microflowObject);
                Utility.DIContainer.ServiceLocator.Resolve<IMicroflowAnalyticsEventManager>().RegisterMicroflowObjectCreated(microflowObject);
            };
        }

        /// <summary>
        /// Yields the five insertable object kinds lazily; each item wraps its insertion in its own
        /// named undo step on the containing microflow, and the activity item has no icon.
        /// </summary>
        private IEnumerable<MenuItemModel> GetInsertOtherObjectMenuItems(Location newItemLocation, ISelectionHandler selectionHandler)
        {
            yield return new ActionMenuItemModel ("Activity", () => UndoManager.Do(this.Container, "insert activity",
                CreateContextMenuInsertAction(() => InsertNewMicroflowObject<ActionActivity>(newItemLocation), selectionHandler)),
                null);
            yield return new ActionMenuItemModel ("Loop", () => UndoManager.Do(this.Container, "insert loop",
                 CreateContextMenuInsertAction(() => InsertNewMicroflowObject<Loops.LoopedActivity>(newItemLocation), selectionHandler)),
                EtoIcons.LoopedActivity);
            yield return new ActionMenuItemModel ("Decision", () => UndoManager.Do(this.Container, "insert decision",
                 CreateContextMenuInsertAction(() => InsertNewMicroflowObject<ExclusiveSplit>(newItemLocation), selectionHandler)),
                EtoIcons.Decision);
            yield return new ActionMenuItemModel ("Merge", () => UndoManager.Do(this.Container, "insert merge",
                 CreateContextMenuInsertAction(() => InsertNewMicroflowObject<ExclusiveMerge>(newItemLocation), selectionHandler)),
                EtoIcons.DecisionMerge);
            yield return new ActionMenuItemModel ("Object type decision", () => UndoManager.Do(this.Container, "insert object type decision",
                 CreateContextMenuInsertAction(() => InsertNewMicroflowObject<InheritanceSplit>(newItemLocation), selectionHandler)),
                EtoIcons.DecisionObjectType);
        }
        #endregion

        #region Insert Microflow objects

        /// <summary>
        /// Creates an object of the given type and splices it into this flow. The type needs a
        /// constructor taking a MicroflowObjectCollection and a Location; the collection is the one
        /// found at the aligned location, and the outline is computed from that location and the
        /// object's default size.
        /// </summary>
        public MicroflowObject InsertNewMicroflowObject(System.Type microflowObjectType, Location location)
        {
            var newLocation = GetAlignedLocation(location);
            var microflowObjectCollection = this.Container.FindCollectionAt(newLocation, null);
            var microflowObject = (MicroflowObject) microflowObjectType.InvokeConstructor(new[] {typeof(MicroflowObjectCollection), typeof(Location)}, new object[] {microflowObjectCollection, location});
            var rectangle = MicroflowBase.ComputeOutline(newLocation, microflowObject.DefaultSize);
            microflowObjectCollection.AddMicroflowObject(microflowObject, rectangle);
            // Adding to the collection does not connect anything; the splice into the flow happens
            // here.
            this.InsertExistingMicroflowObject(microflowObject);
            return microflowObject;
        }

        public T InsertNewMicroflowObject<T>(Location location) where T : MicroflowObject
        {
            // The cast holds because the object is built from typeof(T).
            return (T) InsertNewMicroflowObject(typeof (T), location);
        }

        /// <summary>
        /// Snaps the object's middle point onto the flow's line, makes room around it with
        /// InsertIntoFlowExpansion, and then splits the flow around it.
        /// </summary>
        public void InsertExistingMicroflowObject(MicroflowObject microflowObject)
        {
            var newLocation = GetAlignedLocation(microflowObject.GetMiddlePoint());
            microflowObject.SetMiddlePoint(newLocation);

            var flowExpansion = new InsertIntoFlowExpansion(Container);
            flowExpansion.Expand(new List<MicroflowObject> { microflowObject }, newLocation);
            this.InsertMicroflowObject(microflowObject, newLocation);
        }

        /// <summary>
        /// Snaps a point onto a straight flow. For a vertical flow from (100,40) to (100,200), a
        /// click at (117,90) becomes (100,90); for a horizontal flow the Y is taken from the origin
        /// point instead; a diagonal flow leaves the point unchanged.
        /// </summary>
        private Location GetAlignedLocation(Location location)
        {
            var originConnectionPoint = OriginConnectionPoint;
            var destinationConnectionPoint = DestinationConnectionPoint;
            if (originConnectionPoint.X == destinationConnectionPoint.X)
            {
                location = new Location(originConnectionPoint.X, location.Y);
            }
            if (originConnectionPoint.Y == destinationConnectionPoint.Y)
            {
                location = new Location(location.X, originConnectionPoint.Y);
            }
            return location;
        }


        /// <summary>
        /// Splits this flow around the object: this flow is redirected into it, keeping its origin,
        /// case value and error-handler flag, and a new flow runs from the object to the old
        /// destination.
        /// </summary>
        public void InsertMicroflowObject(MicroflowObject microflowObject, Location location)
        {
            // The old destination and its slot are saved first because SetDestination overwrites
            // them.
            var newDestinationObject = Destination;
            var newDestinationConnectionIndex = DestinationConnectionIndex;
            var newRectangle = Util.GetRectangle(location, microflowObject.Size);
            // The slot on the new object is chosen from the origin's side, using the object's
            // rectangle at the target location.
            SetDestination(microflowObject, MicroflowObject.ComputeConnectionIndex(Origin, OriginConnectionIndex, microflowObject, newRectangle));
            this.ResetBezierVectors(false, true);
            // The outgoing slot on the new object is chosen from the old destination's side, while
            // the old destination keeps its original slot.
            var connectionIndex = MicroflowObject.ComputeConnectionIndex(newDestinationObject, newDestinationConnectionIndex, microflowObject, newRectangle);
            var newSequenceFlow = new SequenceFlow(Container, microflowObject, newDestinationObject, connectionIndex, newDestinationConnectionIndex);
            // Init is called on the new flow before it is added to the microflow.
            newSequenceFlow.Init();
            this.Container.AddFlow(newSequenceFlow);
        }


        #endregion

        /// <summary>
        /// Deletion only removes the flow from its microflow; its end objects are left in place.
        /// </summary>
        public override void Delete()
        {
            this.Container.RemoveFlow(this);
        }

        public override bool CanBeDeleted()
        {
            return true;
        }

        /// <summary>
        /// Opens the same dialog as a double-click.
        /// </summary>
        public void ShowConfigurationDialog()
        {
            OnDoubleClick();
        }
    }

    /// <summary>
    /// Property-grid form for a sequence flow; it is used both by the double-click dialog and by
    /// the properties panel.
    /// </summary>
    internal class SequenceFlowForm : EmptyPropertyGridSpec<SequenceFlow>
    {
        public SequenceFlowForm(SequenceFlow flow) : base(flow)
        {}

        /// <summary>
        /// Adds a condition value combo box for flows leaving a split; error-handling flows get
        /// nothing beyond the base controls.
        /// </summary>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);
            if (Element.IsErrorHandler())
            {
                return;
            }
            var split = Element.Origin as ISplit;
            if (split != null)
            {
                var caseValues = split.GetCaseValues();
                // The current value is added when the split no longer offers it, so the box can
                // still display it.
                if (!caseValues.Contains(Element.CaseValue))
                {
                    caseValues.Add(Element.CaseValue);
                }
                // Values are keyed by their string representation, so those keys must be distinct,
                // since ToDictionary throws on a repeated key; choosing a key sets CaseValue
                // through the undoable setter.
                var caseValuesDictionary = caseValues.ToDictionary(x => x.GetStringRepresentation(), y => y);
                var box = grp.AddGroupBox("Common");
                box.AddComboBoxString("Condition value", caseValuesDictionary.Keys).Get(() => Element.CaseValue.GetStringRepresentation()).Set(key => Element.CaseValue = caseValuesDictionary[key]);
            }
        }
    }

    /// <summary>
    /// Base for the values that label a flow leaving a split; each value is contained in the flow
    /// that holds it.
    /// </summary>
    [ModelClass("Microflows", "CaseValue", SdkName = "Microflows$CaseValue")]
    public abstract class CaseValue : DocumentObject<SequenceFlow>
    {
        public string GetStringRepresentation()
        {
            return ToString();
        }

        protected CaseValue(SequenceFlow container) : base(container) {}

        /// <summary>
        /// Transient model property exposing the text form, which is ToString of the concrete case.
        /// </summary>
        [ModelProperty("StringRepresentation", RetentionType.Transient, SdkName = "stringRepresentation")]
        private string StringRepresentation => GetStringRepresentation();

        public override string GetHelpPageName()
        {
            return "sequence-flow";
        }
    }

    [ModelClass("Microflows", "EnumerationCase")]
    public class EnumerationCase : CaseValue
    {
        /// <summary>
        /// Builds a case with no container yet; CaseValueStorage sets the container once the case
        /// is assigned to a flow.
        /// </summary>
        public EnumerationCase(string value)
            : base(null)
        {
            Value = value;
        }

        public EnumerationCase(string value, SequenceFlow container) : base(container)
        {
            Value = value;
        }

        /// <summary>
        /// Builds a case with an empty value inside the given flow.
        /// </summary>
        [UsedImplicitly]
        protected EnumerationCase(SequenceFlow container) : this("", container)
        {
        }

        [ModelProperty("Value", RetentionType.ContainedDocument)]
        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Two enumeration cases are equal when their values are equal as strings; the public
        /// override below also requires the exact same runtime type.
        /// </summary>
        private bool Equals(EnumerationCase other)
        {
            return string.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((EnumerationCase) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the value alone, using 0 for a null value, so equal cases always share a
            // hash.
            return Value?.GetHashCode() ?? 0;
        }
    }
}
