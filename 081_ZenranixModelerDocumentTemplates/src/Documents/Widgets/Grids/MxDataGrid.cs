/*
 * Provides the data grid widget for document templates. It holds an ordered list of columns and a
 * parallel list of integer width weights, both undo-aware; index i of one always belongs with
 * index i of the other, and add, delete and move edit both lists together. ComputeHeight sums the
 * header strip, the sort bar and the measured row heights and caches the total in widgetHeight,
 * which GetHeight returns. Check validates the entity path with DocumentTemplatePathConfig, then
 * the sort bar, the columns and the data source microflow rules. Striping is represented by
 * columns having even-row cells, with the first column serving as the indicator.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.Theming;
using System;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids
{
    [ModelClass("DocumentTemplates", "DataGrid", SdkName = "DocumentTemplates$DataGrid")]
    [UINameAttribute("Data grid")]
    public sealed class MxDataGrid : MxGrid, IGrid
    {
        /// <summary>
        /// DPI-scaled padding added both above and below the measured text of each row.
        /// </summary>
        internal static readonly int textPadding = DpiUtil.DpiAware(4);
        /// <summary>
        /// Set by ComputeHeight and returned by GetHeight; it stays zero until ComputeHeight has
        /// run.
        /// </summary>
        internal int widgetHeight;
        internal static readonly int headerHeight = DpiUtil.DpiAware(20);

        /// <summary>
        /// Floor for every row height, and the result when the grid has no columns.
        /// </summary>
        private static readonly int MINIMUM_ROWHEIGHT = 10;

        private readonly UndoAwareList<DataGridColumn> columns;

        internal Rectangle headerRect;
        internal Rectangle gridRect;

        /// <summary>
        /// Relative column widths, parallel to columns; they start at 50 and 50 for the two initial
        /// columns.
        /// </summary>
        private readonly UndoAwareList<int> weights;

        /// <summary>
        /// Replaces the two default columns with columns labelled in languageCode and resets the
        /// weights to 50 and 50, all inside UndoManager.JustDo.
        /// </summary>
        public MxDataGrid(IWidgetContainer container, string languageCode)
            : this(container)
        {
            UndoManager.JustDo(this, () =>
            {
                columns.Clear();
                columns.Add(new DataGridColumn(this, "Column", languageCode));
                columns.Add(new DataGridColumn(this, "Column", languageCode));
                weights.Clear();
                weights.Add(50);
                weights.Add(50);
            });
        }

        public ReadOnlyList<DataGridColumn> Columns
        {
            get { return columns.ReadOnly(); }
        }

        /// <summary>
        /// A null path fails outright. Any other path is checked against the enclosing entity,
        /// which may be null, using the template path configuration.
        /// </summary>
        protected override Result Accepts(EntityPath entityPath)
        {
            if (entityPath == null)
            {
                return Result.Failure("Data grid only accepts an entity (path).");
            }

            IEntity entityContext = FindEnclosingEntity();
            Result checkPathResult = CheckEntityPathWithConfig.Check(new DocumentTemplatePathConfig(), this, entityContext, entityPath);

            return checkPathResult;
        }

        internal List<Rectangle> GetColumnRectangles()
        {
            return Columns.Select(column => column.Rectangle).ToList();
        }

        protected override string GetNamePrefix()
        {
            return "grid";
        }

        [ModelProperty("Columns", RetentionType.Relative, SdkName = "columns")]
        private IList<DataGridColumn> ColumnsStorage
        {
            get { return columns; }
        }

        [ModelProperty("Weights", RetentionType.Relative, SdkName = "weights")]
        public IList<int> Weights
        {
            get { return weights; }
        }

        /// <summary>
        /// A missing or rejected entity path ends checking after one error, since the sort bar,
        /// column and microflow checks all depend on a usable path.
        /// </summary>
        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            if (EntityPath == null)
            {
                problems.AddError(ProblemDescriptions.CE0407__NO_ENTITY_PATH_SPECIFIED).At(this);
                return; // no need to continue checking, its an invalid configuration!
            }

            Result acceptsResult = Accepts(EntityPath);

            if (acceptsResult.Failed)
            {
                problems.AddErrorIfFailed(acceptsResult).AtProperty(this, "Entity (path)");
                return; // no need to continue checking, its an invalid configuration!
            }

            if (IsSortBarEnabled())
            {
                SortBar.Check(problems);
            }

            foreach (DataGridColumn column in columns)
            {
                column.Check(problems);
            }

            CheckMicroflow(problems);
        }

        /// <summary>
        /// With no enclosing entity, or with a path that has steps, a microflow is an error. A grid
        /// bound directly to its enclosing entity must have one. Otherwise any microflow's return
        /// type and parameters are validated.
        /// </summary>
        private void CheckMicroflow(IProblems problems)
        {
            IEntity entityContext = FindEnclosingEntity();
            if (entityContext == null || EntityPath.HasSteps)
            {
                if (MicroflowId != null)
                {
                    problems.AddError(ProblemDescriptions.CE0416__DATA_SOURCE_MICROFLOW_ONLY_ALLOWED_ON_NESTED_DATA_GRID_CONNECTED_TO_ENTITY_NOT_PATH).AtProperty(this, "Microflow");
                    return;
                }
            }

            if (entityContext != null && !EntityPath.HasSteps && MicroflowId == null)
            {
                problems.AddError(ProblemDescriptions.CE0417__NESTED_DATA_GRID_MUST_EITHER_BE_CONNECTED_TO_ENTITY_PATH_OR_HAVE_DATA_SOURCE_MICROFLOW).At(this);
            }
            else
            {
                if (MicroflowId == null)
                {
                    // Reached when there is no microflow and the grid either lacks an enclosing
                    // entity or follows a path with steps; neither needs a microflow.
                    return; // allow not having a microflow always
                }

                // Here the enclosing entity is non-null and the path has no steps, because the
                // first block returned in every other case that has a microflow.
                IMicroflow microflow = MicroflowId.Resolve(this);

                // The microflow must return a list of the path's end-point entity; a single
                // object, or a list of another entity, is reported.
                if (!microflow.ReturnType.IsList || !EntityPath.EndPointId.Equals(microflow.ReturnType.EntityId))
                {
                    problems.AddError(ProblemDescriptions.CE0418__RETURN_TYPE_OF_DATA_SOURCE_MICROFLOW_SHOULD_BE_LIST_OF_BUT(EntityPath.EndPointId.ToString(), microflow.ReturnType.ToString()))
                        .At(microflow)
                        .AtProperty(this, "Microflow");
                }

                List<IMicroflowParameter> parameters = microflow.GetParameters().ToList();

                // Exactly one parameter of object type for the enclosing entity is required; two
                // parameters, or a single list parameter, produce the error.
                if (parameters.Count != 1 || (!parameters[0].Type.IsObject || !parameters[0].Type.EntityId.Equals(entityContext.Identifier)))
                {
                    problems.AddError(ProblemDescriptions.CE0419__DATA_SOURCE_MICROFLOW_SHOULD_HAVE_SINGLE_PARAMETER_OF_TYPE(entityContext == null ? "(unknown)" : entityContext.ToString()))
                            .At(microflow)
                            .AtProperty(this, "Microflow");
                }
            }
        }

        // Nodes in sortbar and the sortbar itself make no sense if we are not bound to an entity
        internal bool IsSortBarEnabled()
        {
            return FindEnclosingEntityWidget() != null && MicroflowId == null;
        }

        /// <summary>
        /// The last column can never be deleted. The removed weight goes to the left neighbour, or
        /// to the new first column when index 0 is deleted. For example, weights [30,30,40] become
        /// [60,40] whether index 0 or index 1 is removed.
        /// </summary>
        public void DeleteColumn(DataGridColumn column)
        {
            if (columns.Count <= 1)
            {
                return;
            }

            UndoManager.Do(this, "delete column", () =>
            {
                int index = columns.IndexOf(column);
                int deletedWeight = weights[index];

                columns.RemoveAt(index);
                weights.RemoveAt(index);

                int neighbourIndex = index == 0 ? 0 : index - 1;
                weights[neighbourIndex] += deletedWeight;
            });
        }

        /// <summary>
        /// The weight of the column before columnIndex (or of column 0 when columnIndex is 0) is
        /// halved, and the new column takes the remainder, so the total is preserved. For example,
        /// weights [50,50] with columnIndex 2 become [50,25,25]; with columnIndex 0 they become
        /// [25,25,50]. An odd weight of 25 splits into 12 and 13.
        /// </summary>
        public void AddColumnAt(int columnIndex, string languageCode)
        {
            // note: beware because we are also called to insert 'new' items above and below this items; so the columnIndex is always valid, but, we need to make sure we
            // are *inserted* at the columnIndex, not *set* at the columnIndex.
            UndoManager.Do(this, "add column", () =>
            {
                int index = columnIndex > 0 ? columnIndex - 1 : columnIndex; // 0 index is invalid as we split the weight from the 'previous' element

                int originalWeight = weights[index];

                // split weight of
                weights[index] = weights[index] / 2;

                int newWeight = originalWeight - weights[index];

                var newColumn = new DataGridColumn(this, "Column", languageCode);

                // Gives the new column an even-row cell when striping is on, keeping every column
                // consistent with the first-column indicator.
                if (EnableStriping)
                {
                    newColumn.EvenRowsCell = new DataGridCell(newColumn);
                }

                columns.Insert(columnIndex, newColumn);
                weights.Insert(columnIndex, newWeight);
            });
        }

        /// <summary>
        /// Moves a column and its weight to the same position. Unlike add and delete, this is not
        /// wrapped in UndoManager.Do.
        /// </summary>
        internal void MoveColumnToIndex(int columnIndex, int newIndex)
        {
            DataGridColumn deletingColumn = columns[columnIndex];
            columns.RemoveAt(columnIndex);
            columns.Insert(newIndex, deletingColumn);

            int deletedWeight = weights[columnIndex];
            weights.RemoveAt(columnIndex);
            weights.Insert(newIndex, deletedWeight);
        }

        /// <summary>
        /// Hit testing tries the sort bar first when it is enabled, then each column's header,
        /// odd-row cell and even-row cell in order. It falls back to the grid itself.
        /// </summary>
        internal override IBox FindBox(Point point)
        {
            if (IsSortBarEnabled())
            {
                if (SortBar.Rectangle.Contains(point))
                {
                    return SortBar;
                }
            }

            foreach (DataGridColumn column in Columns)
            {
                if (column.Rectangle.Contains(point))
                {
                    return column;
                }

                if (column.OddRowsCell.Rectangle.Contains(point))
                {
                    return column.OddRowsCell;
                }

                if (column.EvenRowsCell != null)
                {
                    if (column.EvenRowsCell.Rectangle.Contains(point))
                    {
                        return column.EvenRowsCell;
                    }
                }
            }

            return this;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }

        public int GetHeaderRowHeight(Graphics graphics)
        {
            return GetRowHeight(graphics, 0);
        }

        public int GetEvenRowHeight(Graphics graphics)
        {
            return GetRowHeight(graphics, 2);
        }

        public int GetOddRowHeight(Graphics graphics)
        {
            return GetRowHeight(graphics, 1);
        }

        /// <summary>
        /// styleIndex 0 measures header fonts, 1 measures odd-row fonts, and any other value
        /// measures even-row fonts. Each column adds twice the padding and the largest result wins;
        /// for example, text 15 high with padding 4 gives 23. A column without an even cell
        /// contributes only 8, which the floor of 10 exceeds.
        /// </summary>
        private int GetRowHeight(Graphics graphics, int styleIndex)
        {
            int rowHeight = MINIMUM_ROWHEIGHT;
            foreach (DataGridColumn column in Columns)
            {
                SizeF cellHeight = new SizeF();

                if (styleIndex == 0)
                {
                    cellHeight = graphics.MeasureString("Column label", column.Style.GetFont()); // note: should cell style be used?
                }
                else if (styleIndex == 1)
                {
                    cellHeight = graphics.MeasureString("Column label", column.OddRowsCell.Style.GetFont());
                }
                else
                {
                    if (column.EvenRowsCell != null)
                    {
                        cellHeight = graphics.MeasureString("Column label", column.EvenRowsCell.Style.GetFont());
                    }
                }

                int heightWithPadding = ((int)cellHeight.Height) + (2 * textPadding);
                rowHeight = Math.Max(rowHeight, heightWithPadding);
            }

            return rowHeight;
        }

        /// <summary>
        /// The getter looks only at the first column. The setter acts only when the requested state
        /// differs, then adds or removes even-row cells on every column in one undoable property
        /// change.
        /// </summary>
        public override bool EnableStriping
        {
            get { return columns[0].EvenRowsCell != null; } // first column should have even rows style or else no column has even rows style
            set
            {
                UndoManager.PropDo(this, "enable striping", () =>
                {
                    if (value && columns[0].EvenRowsCell == null)
                    {
                        foreach (DataGridColumn column in columns)
                        {
                            column.EvenRowsCell = new DataGridCell(column);
                        }
                    }
                    else if (!value && columns[0].EvenRowsCell != null)
                    {
                        foreach (DataGridColumn column in columns)
                        {
                            column.EvenRowsCell = null;
                        }
                    }
                });
            }
        }

        internal int GetGridHeight(Graphics graphics)
        {
            // Gives the header row plus the odd row, plus the even row only when striping is on.
            return GetHeaderRowHeight(graphics) + GetOddRowHeight(graphics) + (EnableStriping ? GetEvenRowHeight(graphics) : 0);
        }

        internal override int ComputeHeight(Graphics graphics, int width)
        {
            // Adds the fixed header strip, the sort bar's computed height and the grid rows, and
            // caches the total for GetHeight.
            widgetHeight = headerHeight + SortBar.ComputeHeight(graphics) + GetGridHeight(graphics);

            return widgetHeight;
        }

        public override Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            return GetGridConnectorNodes(this);
        }

        /// <summary>
        /// Without an enclosing entity, only the entity trees are returned. With one, the member
        /// tree along the widget's path comes first, allowing reference and reference-set
        /// associations at both levels, and dragging entities at the associated level.
        /// </summary>
        internal static List<Node> GetGridConnectorNodes(EntityWidget widget)
        {
            List<Node> connectorNodes = new List<Node>();

            IEntity entityContext = widget.FindEnclosingEntity();

            if (entityContext != null)
            {
                MemberTreeConfig config = new MemberTreeConfig
                {
                    AllowedAssociationTypes = AllowedAssociationType.Reference | AllowedAssociationType.ReferenceSet,
                    AllowArbitraryAssociations = true,
                    AssociatedConfig = new MemberTreeConfig
                    {
                        AllowDraggingEntities = true,
                        AllowArbitraryAssociations = true,
                        AllowedAssociationTypes = AllowedAssociationType.Reference | AllowedAssociationType.ReferenceSet
                    }
                };

                connectorNodes.Add(entityContext.GetMemberTree(widget.EntityPath, config));
            }

            connectorNodes.AddRange(Trees.Entities(widget, true, true, null, false));

            return connectorNodes;
        }

        public override Rectangle GetBorderRectangle()
        {
            return gridRect;
        }

        /// <summary>
        /// After the base call, each column receives this grid's Style, not currentStyle.
        /// </summary>
        public override void CascadeStyle(MxStyle currentStyle)
        {
            base.CascadeStyle(currentStyle);
            foreach (DataGridColumn column in columns)
            {
                column.CascadeStyle(Style);
            }
        }

        public override string GetHelpPageName()
        {
            return "data-grid-document-template";
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            yield break;
        }

        /// <summary>
        /// Starts with two columns and weights of 50 and 50, so both lists are non-empty and equal
        /// in length from the outset; EnableStriping reads columns[0].
        /// </summary>
        public MxDataGrid(IWidgetContainer container) : base(container)
        {
            columns = new UndoAwareList<DataGridColumn>(this, new[] { new DataGridColumn(this), new DataGridColumn(this) });
            weights = new UndoAwareList<int>(this, new[] { 50, 50 }); 
        }
    }
}
