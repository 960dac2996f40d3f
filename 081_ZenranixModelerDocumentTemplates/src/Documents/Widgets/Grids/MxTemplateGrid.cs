/*
 * Implements the template grid, whose content is drawn from an odd-rows drop zone plus, only when
 * striping is on, an even-rows drop zone. Striping is represented purely by whether the even-rows
 * zone exists, and toggling it creates or discards that zone inside a single undo step.
 * ComputeHeight lays the grid out by dividing the width among NumberOfColumns items and caches the
 * result for GetHeight. Check validates in a fixed order: the entity path, then the sort bar,
 * allowed child widget types, both zones and the data-source microflow rules. It stops early when
 * the path is missing or rejected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;

#nullable enable

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [UIName("Template grid")]
    [ModelClass(
        "DocumentTemplates", "TemplateGrid", SdkName = "DocumentTemplates$TemplateGrid"
    )]
    public sealed class MxTemplateGrid : MxGrid, IGrid, IXPathConstraintContextProvider
    {
        public const int DEFAULT_NUMBER_OF_COLUMNS = 2;
        /// <summary>
        /// A 20-pixel header height, scaled by DpiAware for the current display.
        /// </summary>
        internal static readonly int headerHeight = DpiUtil.DpiAware(20);

        private readonly UndoAware<int> _numberOfColumns;

        private MxTemplateGridDropZone oddRowsContents;

        private readonly UndoAware<MxTemplateGridDropZone?> _evenRowsContents;

        /// <summary>
        /// Holds the result of the last ComputeHeight call, which GetHeight returns; it stays 0
        /// until ComputeHeight has run.
        /// </summary>
        internal int widgetHeight;
        internal Rectangle headerRect;
        internal Rectangle gridRect;

        /// <summary>
        /// The getter derives striping from the even-rows zone. The setter wraps the change in
        /// PropDo so it is one undoable action, and setting the current value changes nothing.
        /// </summary>
        public override bool EnableStriping
        {
            get
            {
                return EvenRowsDropZone is not null;
            }
            set
            {
                UndoManager.PropDo(this, "enable striping", () =>
                {
                    if (value && EvenRowsDropZone is null)
                    {
                        EvenRowsDropZone = new MxTemplateGridDropZone(this);
                    }
                    else if (!value && EvenRowsDropZone is not null)
                    {
                        EvenRowsDropZone = null;
                    }
                });
            }
        }

        /// <summary>
        /// Values below 1 are clamped to 1, so 0 or -3 become 1; this keeps ComputeItemWidth from
        /// dividing by zero. Only this public setter clamps; NumberOfColumnsStorage stores whatever
        /// it is given.
        /// </summary>
        public int NumberOfColumns
        {
            get
            {
                return NumberOfColumnsStorage;
            }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                NumberOfColumnsStorage = value;
            }
        }

        /// <summary>
        /// Validates the path with the document-template path rules, relative to the entity
        /// enclosing this grid, if any.
        /// </summary>
        protected override Utility.Result Accepts(EntityPath entityPath)
        {
            return CheckEntityPathWithConfig.Check(new DocumentTemplatePathConfig(), this, FindEnclosingEntity(), entityPath);
        }

        protected override string GetNamePrefix()
        {
            return "templateGrid";
        }

        /// <summary>
        /// Visits the base widgets first, then the odd-rows contents, then the even-rows contents
        /// when striping is on.
        /// </summary>
        internal override void ForEachWidgetDo(Action<Widget> code)
        {
            base.ForEachWidgetDo(code);
            OddRowsDropZone.ForEachWidgetDo(code);
            EvenRowsDropZone?.ForEachWidgetDo(code);
        }

        /// <summary>
        /// The constraint context's variable type is the path's endpoint entity, or null when no
        /// path is set.
        /// </summary>
        public IXPathConstraintContext GetXPathConstraintContext()
        {
            IEntity? letVariableType =
                EntityPath == null ? null :
                    EntityPath.EndPointId.Resolve(this);
            return new XPathConstraintContext(this, letVariableType, true);
        }

        /// <summary>
        /// The later checks assume a valid EntityPath, which is why a missing or rejected path
        /// reports one error and returns. The sort bar is only checked when IsSortBarEnabled would
        /// show it.
        /// </summary>
        internal override void Check(IProblems problems)
        {
            base.Check(problems);
            if (EntityPath == null)
            {
                problems.AddError(ProblemDescriptions.CE0407__NO_ENTITY_PATH_SPECIFIED).At(this);
                return;
            }

            Result result = Accepts(EntityPath);
            if (result.Failed)
            {
                problems.AddErrorIfFailed(result).AtProperty(this, "Entity (path)");
                return;
            }

            if (IsSortBarEnabled())
            {
                SortBar.Check(problems);
            }

            CheckWidgetTypes(problems, OddRowsDropZone);
            if (EvenRowsDropZone != null)
            {
                CheckWidgetTypes(problems, EvenRowsDropZone);
            }

            OddRowsDropZone.Check(problems);
            EvenRowsDropZone?.Check(problems);
            CheckMicroflow(problems);
        }

        /// <summary>
        /// The accepted list is read from the odd-rows zone for both zones; GetAcceptedTypes
        /// returns the same types for every instance. Array.IndexOf compares exact runtime types,
        /// so a subclass of an accepted widget type is reported as not allowed.
        /// </summary>
        private void CheckWidgetTypes(IProblems problems, MxTemplateGridDropZone dz)
        {
            Type[] acceptedTypes = OddRowsDropZone.GetAcceptedTypes();
            dz.ForEachWidgetDo(widget =>
            {
                if (Array.IndexOf(acceptedTypes, widget.GetType()) < 0)
                    problems.AddError(ProblemDescriptions.CE0432__NOT_ALLOWED_IN_TEMPLATE_GRID(Description.Type(widget))).At(widget);
            });
        }

        /// <summary>
        /// EntityPath is non-null here because Check returns earlier otherwise. A top-level grid,
        /// or one whose path has steps, must not have a microflow (CE0433). A nested grid with a
        /// stepless path must have one (CE0434). Only in that nested, stepless case does a set
        /// microflow reach the return-type and parameter checks. For example, a grid inside Order
        /// whose microflow returns a list of the path's endpoint entity and takes one Order
        /// parameter passes.
        /// </summary>
        private void CheckMicroflow(IProblems problems)
        {
            IEntity? enclosingEntity = FindEnclosingEntity();
            if (enclosingEntity == null || EntityPath.HasSteps)
            {
                if (MicroflowId != null)
                {
                    problems.AddError(ProblemDescriptions.CE0433__TOP_LEVEL_TEMPLATE_GRID_CANNOT_HAVE_DATA_SOURCE_MICROFLOW_BECAUSE_IT_WILL_RECEIVE_ITS_DATA_AS_PARAMETER_FROM_GENERATE_DOCUMENT_ACTION).At(this);
                    return;
                }
            }
            if (enclosingEntity != null && !EntityPath.HasSteps && MicroflowId == null)
            {
                problems.AddError(ProblemDescriptions.CE0434__NESTED_TEMPLATE_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW).At(this);
            }
            else
            {
                if (MicroflowId == null)
                {
                    return;
                }
                IMicroflow microflow = MicroflowId.Resolve(this);
                // The return type must be a list whose entity equals the path's endpoint entity.
                if (!microflow.ReturnType.IsList || !EntityPath.EndPointId.Equals(microflow.ReturnType.EntityId))
                {
                    problems.AddError(ProblemDescriptions.CE0418__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_LIST_OF_BUT(
                        EntityPath.EndPointId.ToString() ?? "(unknown)", microflow.ReturnType.ToString())).At(microflow).AtProperty(this, "Microflow");
                }
                // There must be exactly one parameter, and it must be an object of the enclosing
                // entity.
                List<IMicroflowParameter> parameters = microflow.GetParameters().ToList();
                if (parameters.Count != 1 || !parameters[0].Type.IsObject || !parameters[0].Type.EntityId.Equals(enclosingEntity.Identifier))
                {
                    problems.AddError(ProblemDescriptions.CE0419__DATA_SOURCE_MICROFLOW_SHOULD_HAVE_SINGLE_PARAMETER_OF_TYPE(enclosingEntity == null ? "(unknown)" : enclosingEntity.Identifier.ToString() ?? "(unknown)")).At(microflow).AtProperty(this, "Microflow");
                }
            }
        }

        public override Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            return MxDataGrid.GetGridConnectorNodes(this);
        }

        public override Rectangle GetBorderRectangle()
        {
            return gridRect;
        }

        /// <summary>
        /// The sort bar applies only to a grid nested in an entity widget whose data does not come
        /// from a microflow.
        /// </summary>
        internal bool IsSortBarEnabled()
        {
            return FindEnclosingEntityWidget() != null && MicroflowId == null;
        }


        /// <summary>
        /// Hit testing checks the sort bar first (when enabled), then the odd-rows zone, then the
        /// even-rows zone, descending into the zone's own FindBox. A point in none of these selects
        /// the grid itself.
        /// </summary>
        internal override IBox? FindBox(Point point)
        {
            if (IsSortBarEnabled())
            {
                if (SortBar.Rectangle.Contains(point))
                {
                    return SortBar;
                }
            }

            if (OddRowsDropZone.Rectangle.Contains(point))
            {
                return OddRowsDropZone.FindBox(point);
            }
            if (EvenRowsDropZone != null)
            {
                if (EvenRowsDropZone.Rectangle.Contains(point))
                {
                    return EvenRowsDropZone.FindBox(point);
                }
            }

            return this;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }

        /// <summary>
        /// A padding sits before, between and after the items, giving (n + 1) paddings. With width
        /// 400, 2 columns and a padding of 10, each item is (400 - 30) / 2 = 185. Integer division
        /// truncates any remainder.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private int ComputeItemWidth(int templateGridWidth)
        {
            int totalPadding = (NumberOfColumns + 1) * StyleSheet.DropZonePadding;
            return (templateGridWidth - totalPadding) / NumberOfColumns;
        }

        /// <summary>
        /// Height is the header, plus the odd-rows zone, plus (when striping) the even-rows zone
        /// and one padding between the zones, plus one padding above and below, plus the sort bar.
        /// For example, header 20, zones 50 each, padding 10 and sort bar 0 give 20 + 50 + 60 + 20
        /// + 0 = 150. The result is cached in widgetHeight.
        /// </summary>
        internal override int ComputeHeight(Graphics graphics, int width)
        {
            int oddRowsHeight = OddRowsDropZone.ComputeHeight(graphics, ComputeItemWidth(width));
            int evenRowsHeight = EvenRowsDropZone == null ? 0 : EvenRowsDropZone.ComputeHeight(graphics, ComputeItemWidth(width)) + StyleSheet.DropZonePadding;
            int totalContentHeight = oddRowsHeight + evenRowsHeight;
            widgetHeight = headerHeight + totalContentHeight + (2 * StyleSheet.DropZonePadding) + SortBar.ComputeHeight(graphics);
            return widgetHeight;
        }

        /// <summary>
        /// Yields the odd-rows zone first, then the even-rows zone only if striping is on.
        /// </summary>
        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            yield return OddRowsDropZone;
            if (EvenRowsDropZone != null)
            {
                yield return EvenRowsDropZone;
            }
        }

        /// <summary>
        /// A new grid has 2 columns, an empty odd-rows zone and no even-rows zone, so striping
        /// starts off.
        /// </summary>
        public MxTemplateGrid(IWidgetContainer container)
            : base(container)
        {
            _numberOfColumns = new UndoAware<int>(this, DEFAULT_NUMBER_OF_COLUMNS);
            oddRowsContents = new MxTemplateGridDropZone(this);
            _evenRowsContents = new UndoAware<MxTemplateGridDropZone?>(this, null);
        }

        /// <summary>
        /// This is the persisted, undo-tracked form of NumberOfColumns. It is private and does no
        /// clamping.
        /// </summary>
        [ModelProperty("NumberOfColumns", RetentionType.BothWays, SdkName = "numberOfColumns")]
        private int NumberOfColumnsStorage
        {
            get
            {
                return _numberOfColumns.Value;
            }
            set
            {
                _numberOfColumns.Value = value;
            }
        }

        /// <summary>
        /// The odd-rows zone always exists; null is rejected and the grid is set as its container.
        /// </summary>
        [ModelProperty("OddRowsDropZone", RetentionType.BothWays, SdkName = "oddRowsContents")]
        public MxTemplateGridDropZone OddRowsDropZone
        {
            get
            {
                return oddRowsContents;
            }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                oddRowsContents = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Null is allowed here and means striping is off. Only a non-null zone is re-parented to
        /// this grid.
        /// </summary>
        [ModelProperty("EvenRowsDropZone", RetentionType.BothWays, SdkName = "evenRowsContents", Optional = true)]
        public MxTemplateGridDropZone? EvenRowsDropZone
        {
            get
            {
                return _evenRowsContents.Value;
            }
            private set
            {
                _evenRowsContents.Value = value;
                if (value != null)
                {
                    value.Container = this;
                }
            }
        }

        public override string GetHelpPageName()
        {
            return "template-grid-document-template";
        }
    }
}
