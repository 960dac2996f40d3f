using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables
{
	[UINameAttribute("Table")]
	[ModelClassAttribute("DocumentTemplates", "Table", SdkName = "DocumentTemplates$Table")]
	public sealed class MxTable :
		Widget, 
		IHasStyling, 
		IDocumentObject, 
		IUndoManagerProvider, 
		IStorageObject, 
		IHelpPageNameProvider, 
		IHasContext, 
		Zenranix.ModelSDK.Structures.IElement
	{
		public const int DEFAULT_CELL_SPACING = 0;
		public const int DEFAULT_CELL_PADDING = 0;		
		internal static readonly int padding = DpiUtil.DpiAware(2);
		private static readonly int minimumRowheight = DpiUtil.DpiAware(5);
					
		/// <summary>
		/// Row and weight changes go through undo-aware lists, so edits made inside UndoManager.Do
		/// can be undone as a unit.
		/// </summary>
		private readonly UndoAwareList<MxTableRow> rows;
		private readonly UndoAwareList<int> columnWeights;
		/// <summary>
		/// This is a cache derived from the cell count and is not stored or undone.
		/// </summary>
		private readonly List<MxTableColumn> columns = new List<MxTableColumn>();
		private readonly UndoAware<int> _cellSpacing;
		private readonly UndoAware<int> _cellPadding;
		private readonly UndoAware<MxStyle> _style;
				
		/// <summary>
		/// These are filled by ComputeHeight. GetHeight returns the last computed value.
		/// </summary>
		internal List<int> rowHeights;
		internal int tableHeight;
			
		public MxTable(IWidgetContainer container)
			: base(container)
		{		
			rows = new UndoAwareList<MxTableRow>(this, new MxTableRow(this));
			columnWeights = new UndoAwareList<int>(this, 100);
			_cellSpacing = new UndoAware<int>(this, DEFAULT_CELL_SPACING);
			_cellPadding = new UndoAware<int>(this, DEFAULT_CELL_PADDING);
			_style = new UndoAware<MxStyle>(this, new MxStyle(this));
		}

		public MxTable(IWidgetContainer container, bool init)
			: this(container)
		{
			if (init)
				Init();
			
		}

		private void Init()
		{
			rows.Clear();
			
			// CreateWidth and CreateHeight must be set before a table is constructed with init =
			// true. A CreateWidth of 0 would divide by zero here.
			for (int i = 0; i < CreateHeight; i++)
			{
			 	rows.Add(MxTableRow.RowWithCells(this, CreateWidth));				
			}
			columnWeights.Clear();

			int computeWidthFromData = 0;
			for (int i = 0; i < CreateWidth - 1; i++)
			{
				int weight = 100 / CreateWidth;				
				columnWeights.Add(weight);
				computeWidthFromData += weight;
			}
			// The last column takes the rounding remainder so the weights add up to 100. For
			// example, a width of 3 gives 33, 33 and 34.
			columnWeights.Add(100 - computeWidthFromData);
		}

		[ModelPropertyAttribute("Rows", RetentionType.RetainContent, SdkName = "rows")]
		private IList<MxTableRow> RowsStorage
		{
			get { return rows; }
		}


		public string WeightsAsString
		{
			// Weights are serialized as a semicolon-separated list, such as "33;33;34".
			get { return string.Join(";", columnWeights.Select(i => i.ToString())); }
			set
			{
				UndoManager.PropDo(this,"weights",()=>

					{
				ColumnWeightsUtil.UpdateWithString(columnWeights, value);
					});
			}
		}

		[ModelPropertyAttribute("ColumnWeights", RetentionType.RetainContent, SdkName = "columnWeights")]
		public IList<int> ColumnWeights
		{
			get { return columnWeights; }
		}

		[ModelPropertyAttribute("CellSpacing", RetentionType.RetainContent, SdkName = "cellSpacing")]
		public int CellSpacing
		{
			get { return _cellSpacing.Value; }
			set { _cellSpacing.Value = value; }
		}

		[ModelPropertyAttribute("CellPadding", RetentionType.RetainContent, SdkName = "cellPadding")]
		public int CellPadding
		{
			get { return _cellPadding.Value; }
			set { _cellPadding.Value = value; }
		}


		public override MxStyle Style
		{
			get { return _style.Value; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_style.Value = value;
				// The style is re-parented so that it refers to this table.
				value.Container = this;
			}
		}
		
		internal ReadOnlyList<MxTableRow> Rows { get { return RowsStorage.ReadOnly(); } }

		/// <summary>
		/// This needs at least one row. CanDeleteRow never lets the last row be removed.
		/// </summary>
		internal int ColumnCount { get { return rows[0].Count; } }

		internal int RowCount { get { return rows.Count; } }

		public List<MxTableColumn> Columns
		{
			get
			{
				// The column objects are rebuilt whenever the count changes, so references held
				// from before are no longer the current columns.
				if (columns.Count != ColumnCount)
				{
					columns.Clear();
					for (int i = 0; i < ColumnCount; i++)
					{
						columns.Add(new MxTableColumn(this));
					}
				}
				return columns;
			}
		}

		internal static int CreateWidth { private get; set; }
		internal static int CreateHeight { private get; set; }		

		internal List<Rectangle> GetColumnRectangles()
		{
			return Columns.Select(column => column.Rectangle).ToList();
		}

		protected override string GetNamePrefix()
		{
			return "table";
		}
		
		internal override void ForEachWidgetDo(Action<Widget> code)
		{
			base.ForEachWidgetDo(code);
			foreach (var row in rows)
			{
				foreach (MxTableCell cell in row.Cells)
				{
					cell.ForEachWidgetDo(code);
				}
			}
		}

		public void GetPosition(MxTableCell cell, out int row, out int col)
		{
			for (int rw = 0; rw < RowCount; rw++)
			{
				for (int c = 0; c < ColumnCount; c++)
				{
					if (rows[rw].Cells[c] == cell)
					{
						row = rw;
						col = c;
						return;
					}
				}
			}
			// -1 for both means the cell is not in this table.
			row = -1;
			col = -1;
		}

		public void AddColumnRightOf(int columnIndex)
		{
			UndoManager.Do(this, "add column"
			                     , () =>
				{
					int toSplit = columnIndex == -1 ? 0 : columnIndex;
					int lastSize = columnWeights[toSplit];
					// Splitting gives the original column the rounded-down half and the new column
					// the remainder, so the total stays the same. For example, a weight of 33
					// becomes 16, and the new column gets 17. An index of -1 means "left of column
					// 0", so column 0 is the one split.
					int newSize = columnWeights[toSplit] = columnWeights[toSplit] / 2;
					newSize = lastSize - columnWeights[toSplit];

					// The cells must be inserted before the weight, so the new weight lands next
					// to the column it was split from at index columnIndex + 1.
					AddColumnToRightOf(columnIndex);
					
					columnWeights.Insert(columnIndex + 1, newSize);
				});


		}
		
		public void AddColumnLeftOf(int colNr)
		{
			AddColumnRightOf(colNr - 1);
		}

		public void AddRowBelow(int rowNr)
		{
			UndoManager.Do(this, "add row"
			                     ,
			    () => { AddRow(rowNr); });
		}

		public void AddRowAbove(int rowNr)
		{
			AddRowBelow(rowNr - 1);
		}

		private void AddColumnToRightOf(int colNr)
		{
			foreach (var row in rows)
			{
				// Every row first gets a placeholder span cell at the new position. The loop below
				// then turns only the ones that are not covered by a spanning head cell into real
				// head cells.
				row.Cells.Insert(colNr + 1, new MxTableCell(row, true));
			}

			for (int i = 0; i < rows.Count; i++)
			{
				// ColumnCount already includes the inserted column here, so ColumnCount - 2 is the
				// index of the old last column.
				if (colNr == -1 || colNr == ColumnCount - 2)
				{
					// There is no existing cell to the right of the reference cell					 
					rows[i].Cells[colNr + 1] = new MxTableCell(rows[i], false);
				}
				else
				{
					// There is already an existing cell to the right of the reference cell

					// Find the first head cell to the left of the reference cell
					int checkCol = colNr;
					while (rows[i].Cells[checkCol].IsPartOfSpan)
					{
						checkCol--;
					}
					
					var checkCell = rows[i].Cells[checkCol];
					// The head cell covers the new position only if its span reaches past colNr.
					// In that case the placeholder stays a span cell and the head grows by one
					// instead.
					if (checkCol + checkCell.ColSpan - 1 > colNr)
					{
						// The head cell which is the first to the left of the reference cell spans the added cell, 
						// we therefore need to increase the colspan
						checkCell.ColSpan++;
					}
					else
					{
						// Add a new cell for every row that the head cell spans
						for (int ii = 0; ii < checkCell.RowSpan; ii++)
						{
							rows[i + ii].Cells[colNr + 1] = new MxTableCell(rows[i + ii], false);
						}
					}

					// Increase the current (row) loop variable so that it goes past this cell's rowspan
					i += checkCell.RowSpan - 1;
				}
			}
		}

		private void AddRow(int rowNr)
		{
			// The new row starts as span placeholders. Positions not covered by a head cell above
			// are replaced with real cells below.
			rows.Insert(rowNr + 1, MxTableRow.RowWithSpannedCells(this, ColumnCount));
			
			for (int j = 0; j < ColumnCount; j++)
			{
				// RowCount already includes the inserted row, so RowCount - 2 is the old last row.
				if (rowNr == -1 || rowNr == RowCount - 2)
				{
					// There is no existing cell below the reference cell					 
					rows[rowNr + 1].Cells[j] = new MxTableCell(rows[rowNr + 1], false);
				}
				else
				{
					// There is already an existing cell below the reference cell

					// Find the first head cell above the reference cell
					int checkRow = rowNr;
					while (rows[checkRow].Cells[j].IsPartOfSpan)
					{
						checkRow--;
					}
				
					var checkCell = rows[checkRow].Cells[j];
					// Same rule as for columns: a head cell above whose row span goes past rowNr
					// absorbs the new row by growing its RowSpan.
					if (checkRow + checkCell.RowSpan - 1 > rowNr)
					{
						// The head cell which is the first above the reference cell spans the added cell, 
						// we therefore need to increase the rowspan
						checkCell.RowSpan++;
					}
					else
					{
						// Add a new cell for every column that the head cell spans
						for (int jj = 0; jj < checkCell.ColSpan; jj++)
						{
							rows[rowNr + 1].Cells[j + jj] = new MxTableCell(rows[rowNr + 1], false);
						}
					}

					// Increase the current (column) loop variable so that it goes past this cell's colspan
					j += checkCell.ColSpan - 1;
				}
			}
		}

		public bool CanMergeWithRight(int mergeRowNr, int mergeColNr)
		{
			MxTableCell mergeCell = rows[mergeRowNr].Cells[mergeColNr];
			int rightColNr = mergeColNr + mergeCell.ColSpan;

			if (rightColNr >= ColumnCount)
			{
				//Already at right		  
				return false;
			}

			MxTableCell rightCell = rows[mergeRowNr].Cells[rightColNr];
			if (rightCell.IsPartOfSpan)
			{
				return false;
			}

			// Only cells of equal row span can be merged sideways. Otherwise the merged area would
			// not be a rectangle.
			if (rightCell.RowSpan != mergeCell.RowSpan)
			{
				return false;
			}

			// A merge replaces the right cell with a placeholder, so it is allowed only when that
			// cell holds no widget and no content is lost.
			if (rightCell.Widget != null)
			{
				return false;
			}

			return true;
		}

		public bool CanMergeWithBelow(int mergeRowNr, int mergeColNr)
		{
			MxTableCell cellToMerge = rows[mergeRowNr].Cells[mergeColNr];
			int belowRowNr = mergeRowNr + cellToMerge.RowSpan;

			if (belowRowNr >= RowCount)
			{
				//Already at bottom
				return false;
			}

			MxTableCell belowCell = rows[belowRowNr].Cells[mergeColNr];
			if (belowCell.IsPartOfSpan)
			{
				return false;
			}

			// The below cell must span the same columns so the merged area stays rectangular.
			if (belowCell.ColSpan != cellToMerge.ColSpan)
			{
				return false;
			}

			if (belowCell.Widget != null)
			{
				return false;
			}

			return true;
		}

		public bool MergeWithRight(int mergeRowNr, int mergeColNr)
		{
			if (!CanMergeWithRight(mergeRowNr, mergeColNr))
			{
				return false;
			}

			UndoManager.Do(this, "merge cells"
			                     , () =>
				{
					//Incease colspan
					MxTableCell mergeCell = rows[mergeRowNr].Cells[mergeColNr];
					int rightColNr = mergeColNr + mergeCell.ColSpan;

					MxTableCell rightCell = rows[mergeRowNr].Cells[rightColNr];
					rows[mergeRowNr].Cells[mergeColNr].ColSpan += rightCell.ColSpan;
					// The absorbed head cell becomes a span placeholder. Its ColSpan was already
					// added to the merged cell, so the span covers any cells it had absorbed
					// earlier.
					rows[mergeRowNr].Cells[rightColNr] = new MxTableCell(rows[mergeRowNr], true);
				});

			return true;
		}

		public bool MergeWithBelow(int mergeRowNr, int mergeColNr)
		{
			if (!CanMergeWithBelow(mergeRowNr, mergeColNr))
			{
				return false;
			}

			UndoManager.Do(this, "merge cells"
			                     , () =>
				{
					//Incease rowspan
					MxTableCell mergeCell = rows[mergeRowNr].Cells[mergeColNr];
					int belowRowNr = mergeRowNr + mergeCell.RowSpan;

					MxTableCell rightCell = rows[belowRowNr].Cells[mergeColNr];
					rows[mergeRowNr].Cells[mergeColNr].RowSpan += rightCell.RowSpan;
					// The absorbed head becomes a placeholder, and its RowSpan was added above.
					rows[belowRowNr].Cells[mergeColNr] = new MxTableCell(rows[belowRowNr], true);
				});

			return true;
		}

		private bool CanDeleteColumn()
		{
			return ColumnCount > 1;
		}

		public bool DeleteColumn(int columnIndex)
		{
			if (!CanDeleteColumn())
			{
				return false;
			}

			UndoManager.Do(this, "remove column"
			                     , () =>
				{
					int removedWeight = columnWeights[columnIndex];

					// Cells are removed before the weight so that both lists shrink together.
					InternalDeleteColumn(columnIndex);
					columnWeights.RemoveAt(columnIndex);


					// The removed weight goes to the left neighbour. When column 0 is deleted,
					// index 0 now refers to the former column 1, so the weights still add up to
					// the same total.
					int mergeInWeigth = columnIndex == 0 ? 0 : columnIndex - 1;
					columnWeights[mergeInWeigth] += removedWeight;
				});

			return true;
		}

		public bool CanDeleteRow()
		{
			return RowCount > 1;
		}

		public int FindRowIndex(MxTableRow tableRow)
		{
			// If the row is not found, this returns the row count, not -1.
			int rowIndex = 0;
			foreach (MxTableRow currentRow in Rows)
			{
				if (currentRow == tableRow)
				{
					break;
				}
				++rowIndex;
			}
			return rowIndex;
		}

		public int FindColumnIndex(MxTableColumn tableColumn)
		{
			int columnIndex = 0;
			foreach (MxTableColumn currentColumn in Columns)
			{
				if (currentColumn == tableColumn)
				{
					break;
				}
				columnIndex++;
			}
			return columnIndex;
		}


		public bool DeleteRow(int rowNr)
		{
			if (!CanDeleteRow())
			{
				return false;
			}

			UndoManager.Do(this, "remove row"
			                     , () =>
				{
					InternalDeleteRow(rowNr);
				});

			return true;
		}

		private void InternalDeleteColumn(int colNr)
		{
			// Check each row to see which need an update
			for (int i = 0; i < rows.Count; i++)
			{				
				// Spans are fixed up while the column still exists. The actual removal happens
				// only after this loop.
				MxTableCell cell = rows[i].Cells[colNr];
				if (!cell.IsPartOfSpan)
				{
					// we are deleting a head cell
					if (cell.ColSpan > 1)
					{
						// head span was larger than 1, we need to create a new head cell in the cell to the right
						rows[i].Cells[colNr + 1] = new MxTableCell(rows[i], false);
						// A new head takes over the deleted head's span, one column narrower and
						// with the same rows, so the merged area keeps its shape.
						rows[i].Cells[colNr + 1].ColSpan = cell.ColSpan - 1;
						rows[i].Cells[colNr + 1].RowSpan = cell.RowSpan;						
					}

					// Skip the other rows of this head cell because we already have removed this head for those rows
					i += cell.RowSpan - 1;
					
				}
				else
				{
					// The head cell is to our left somewhere, try and find it
					
					// Find the first head cell to the left of the reference cell
					int checkCol = colNr;
					while (rows[i].Cells[checkCol].IsPartOfSpan)
					{
						checkCol--;
					}
					
					var headCell = rows[i].Cells[checkCol];
					// The head cell's span is reduced only if it actually reaches this column. It
					// may also end to the left of it.
					if (checkCol + headCell.ColSpan - 1 >= colNr)
					{
						// we are deleting a cell which has the head cell to our left which spans us, update colspan
						headCell.ColSpan--;

						// Skip the other rows of this head cell because we already have removed this head for those rows
						i += headCell.RowSpan - 1;
					}
				}
			}

			// remove the cell in all the rows
			foreach (var row in rows)
			{
				row.Cells.RemoveAt(colNr);
			}
		}

		private void InternalDeleteRow(int rowNr)
		{
			// Check each column to see which need an update
			for (int i = 0; i < ColumnCount; i++)
			{				
				// This mirrors InternalDeleteColumn, with rows and columns swapped.
				MxTableCell cell = rows[rowNr].Cells[i];
				if (!cell.IsPartOfSpan)
				{
					// we are deleting a head cell
					if (cell.RowSpan > 1)
					{
						// head span was larger than 1, we need to create a new head cell in the cell below
						rows[rowNr + 1].Cells[i] = new MxTableCell(rows[rowNr + 1], false);
						rows[rowNr + 1].Cells[i].ColSpan = cell.ColSpan;
						rows[rowNr + 1].Cells[i].RowSpan = cell.RowSpan - 1;						
					}

					// Skip the other columns of this head cell because we already have removed this head for those columns
					i += cell.ColSpan - 1;
					
				}
				else
				{
					// The head cell is above somewhere, try and find it
					
					// Find the first head cell above the reference cell
					int checkRow = rowNr;
					while (rows[checkRow].Cells[i].IsPartOfSpan)
					{
						checkRow--;
					}
					
					var headCell = rows[checkRow].Cells[i];
					// Shrink the row span only when the head above reaches down into the deleted
					// row.
					if (checkRow + headCell.RowSpan - 1 >= rowNr)
					{
						// we are deleting a cell which has the head cell above us which spans us, update rowspan
						headCell.RowSpan--;

						// Skip the other columns of this head cell because we already have removed this head for those columns
						i += headCell.ColSpan - 1;
					}
				}
			}			

			// remove the row
			rows.RemoveAt(rowNr);
		}

		public bool Unmerge(int unmergeRowNr, int unmergeColNr)
		{
			var unmergeCell = rows[unmergeRowNr].Cells[unmergeColNr];

			if (unmergeCell.IsPartOfSpan || (unmergeCell.ColSpan == 1 && unmergeCell.RowSpan == 1))
			{
				//Unmerge not possible on cells that do not span and merge over multiple rows/columns
				return false;
			}

			UndoManager.Do(this, "unmerge cell"
			                     , () =>
				{
					// Every covered position except the head becomes an independent empty head
					// cell. The head keeps its widget.
					for (int nmergeRowNr = unmergeRowNr; nmergeRowNr < unmergeRowNr + unmergeCell.RowSpan; nmergeRowNr++)
					{
						for (int unmergeColunrNr = unmergeColNr; unmergeColunrNr < unmergeColNr + unmergeCell.ColSpan; unmergeColunrNr++)
						{
							if (nmergeRowNr != unmergeRowNr || unmergeColunrNr != unmergeColNr)
							{
								rows[nmergeRowNr].Cells[unmergeColunrNr] = new MxTableCell(rows[nmergeRowNr], false);
							}
						}
					}

					// Spans are reset after the loop because the loop bounds read them.
					unmergeCell.ColSpan = 1;
					unmergeCell.RowSpan = 1;
				});

			return true;
		}

		internal override void Check(IProblems problems)
		{
			base.Check(problems);
			CheckFullyMergedRows(problems);
			CheckFullyMergedColumns(problems);

			int rowNr = 0;
			foreach (MxTableRow mxTableRow in rows)
			{
				mxTableRow.Check(problems);

				if (mxTableRow.ConditionSettings.AttributeId != null)
				{
					//make sure no cell in this row is merged with a row above/below (not possible to display this)
					bool cellUsedInRowIsMergedWithUpperOrLowerCell = false;
					int cellColumnNr = 0;
					foreach (MxTableCell mxTableCell in mxTableRow.Cells)
					{

						// A head spanning downward, or a head from an earlier row reaching into
						// this one, makes row-level conditional formatting undisplayable.
						if (mxTableCell.RowSpan > 1)
						{
							//cell in this row is merged with a lower row
							cellUsedInRowIsMergedWithUpperOrLowerCell = true;
						}
						else
						{
							//loop up in table
							for (int i = rowNr - 1; i >= 0; i--)
							{
								//is a rowspan bigger than 1 ?
								var upperCell = rows[i].Cells[cellColumnNr];
								// The upper cell reaches this row only when its span ends after
								// rowNr.
								if (upperCell.RowSpan > 1 && rowNr < i + upperCell.RowSpan)
								{
									//the merged cell goes deep into the current row...				
									cellUsedInRowIsMergedWithUpperOrLowerCell = true;
								}
							}
						}


						cellColumnNr++;
					}


					if (cellUsedInRowIsMergedWithUpperOrLowerCell)
					{
						problems.AddError(ProblemDescriptions.CE0429__CONDITIONAL_FORMATTING_CAN_NOT_BE_SET_ON_ROW_THAT_CONTAINS_CELLS_WHICH_ARE_MERGED_WITH_UPPER_OR_LOWER_CELLS).At(mxTableRow);
					}
					else
					{
						// Condition settings are checked only when the merge layout allows them,
						// so only one error is reported per row.
						mxTableRow.ConditionSettings.Check(problems);
					}
				}

				rowNr++;
			}
		}

		private void CheckFullyMergedRows(IProblems problems)
		{
			foreach (MxTableRow mxTableRow in Rows)
			{
				if (mxTableRow.Cells.All(cell => cell.IsPartOfSpan))
				{
					// A fully spanned row is reported on the row above it, because that row holds
					// the heads that span into it.
					problems.AddError(ProblemDescriptions.CE0430__ALL_CELLS_OF_THIS_ROW_ARE_MERGED_WITH_NEXT_ROW).At(Rows[Rows.IndexOf(mxTableRow) - 1]);
				}
			}
		}

		private void CheckFullyMergedColumns(IProblems problems)
		{
			// Column 0 can never consist only of span cells, so the check starts at 1.
			for (int columnIndex = 1; columnIndex < ColumnCount; ++columnIndex)
			{
				// A column is reported only when it is fully spanned and its left neighbour is
				// not. That way a run of fully merged columns produces one error at its head cell.
				if (rows.All(row => row.Cells[columnIndex].IsPartOfSpan) && !rows.All(row => row.Cells[columnIndex - 1].IsPartOfSpan))
				{
					MxTableCell firstMergedCell = rows.Select(row => row.Cells[columnIndex - 1]).First(cell => !cell.IsPartOfSpan);
					problems.AddError(ProblemDescriptions.CE0431__ALL_CELLS_OF_THIS_COLUMN_ARE_MERGED_WITH_NEXT_COLUMN).At(firstMergedCell);
				}
			}
		}

		// weights are in percentages, the widths in the result sum up to the total width
		public static List<int> ComputeColumnWidths(int tableWidth, IEnumerable<int> weights)
		{
			List<int> columnWidths = new List<int>();
			foreach (int weight in weights)
			{
				// Integer division truncates each width. The last column absorbs the leftover. For
				// example, width 101 with weights 33;33;34 gives 33, 33 and 35. An empty weight
				// list fails at the last-index assignment.
				columnWidths.Add(weight * tableWidth / 100);
			}
			int sum = 0;
			
			for (int i = 0; i < columnWidths.Count - 1; i++)
			{
				sum += columnWidths[i];
			}
			columnWidths[columnWidths.Count - 1] = tableWidth - sum;
			return columnWidths;
		}

		internal override int ComputeHeight(Graphics graphics, int width)
		{
			List<int> columnWidths = ComputeColumnWidths(width, ColumnWeights);
			
			List<RowConstraint> rowConstraints = new List<RowConstraint>();
			rowHeights = new List<int>();
			for (int rowNr = 0; rowNr < RowCount; rowNr++)
			{				
				int rowMinimumHeight = minimumRowheight;
				for (int colNr = 0; colNr < ColumnCount; colNr++)
				{					
					MxTableCell cell = rows[rowNr].Cells[colNr];
					
					if (!cell.IsPartOfSpan)
					{
						// ComputeCellWidth already subtracted padding on both sides, so it is
						// added back to get the outer height.
						int cellMinimumHeight = cell.ComputeHeight(graphics, ComputeCellWidth(colNr, cell.ColSpan, columnWidths))
							                        + 2 * padding;
							// take padding into account here
											
						if (cell.RowSpan == 1)
						{
							rowMinimumHeight = Math.Max(rowMinimumHeight, cellMinimumHeight);
							// for row span 1, we simply try and fit the contents of the cell
						}
						else
						{
							rowConstraints.Add(new RowConstraint(rowNr, cell.RowSpan, cellMinimumHeight));
							// for row span > 1, we must compute the height constraint and add it to this table. 
							// We cannot increase the height of the rows right now because we have some rows ahead of us 
							// which we don't know
							// they may already give us enough height so no increase is required
							// So we create a constraint and we'll see which constraints do require increase in the 
							// second pass later
						}
					}
					
					
				}
				rowHeights.Add(rowMinimumHeight);
			}

			SolveHeightConstraints(rowConstraints);

			ComputeTableHeight();
			return tableHeight;
		}

		private void SolveHeightConstraints(List<RowConstraint> rowConstraints)
		{
			// Constraint solver for cells with rowspan > 1, we must increase row size for cells which don't fit in 
			// their height
			foreach (RowConstraint rowConstraint in rowConstraints)
			{				
				int rowSpanHeight = 0;
				// sum the current heights for the rows that this contraint spans
				for (int i = rowConstraint.RowNr; i < rowConstraint.RowNr + rowConstraint.RowSpan; i++)
				{
					rowSpanHeight += rowHeights[i];
				}
								
				if (rowSpanHeight < rowConstraint.MinimumHeight)
				{
					// not enough height, we need to add missing height to the first row
					rowHeights[rowConstraint.RowNr] += rowConstraint.MinimumHeight - rowSpanHeight;
				}
			}
		}

		private void ComputeTableHeight()
		{
			// compute the height of the total table
			tableHeight = 0;
			foreach (int rowHeight in rowHeights)
			{
				tableHeight += rowHeight;
			}
		}

		protected internal override int GetHeight()
		{
			return tableHeight;
		}

		internal static int ComputeCellWidth(int colNr, int colSpan, List<int> columnWidths)
		{
			int newCellWidth = 0;
			for (int i = 0; i < colSpan; i++)
			{
				newCellWidth += columnWidths[colNr + i];
			}
			// For example, columns of 50 and 40 with a span of 2 give 90 - 2 * padding.
			return newCellWidth - padding * 2;
		}

		internal override IBox FindBox(Point point)
		{
			foreach (MxTableRow mxTableRow in rows)
			{
				foreach (MxTableCell mxTableCell in mxTableRow.Cells)
				{
					if(!mxTableCell.IsPartOfSpan)
					{
						if (mxTableCell.Rectangle.Contains(point))
						{
							return mxTableCell.FindBox(point);
						}
					}
				}
			}
			// Points on borders, spacing, or outside every head cell resolve to the table itself.
			// Span placeholders are never hit.
			return this;
		}

		[Browsable(false)]
		public bool IsRoot
		{
			get { return false; }
		}

		[Browsable(false)]
		public bool HasFontStyling
		{
			get { return true; }
		}

		[Browsable(false)]
		public bool HasBorderAndBackgroundStyling
		{
			get { return true; }
		}

		public Rectangle GetBorderRectangle()
		{
			return Rectangle;
		}

		protected override IEnumerable<IDropZone> GetContainedDropZones()
		{
			return rows.SelectMany(r => r.Cells.Cast<IDropZone>());
		}

		public override string GetHelpPageName()
		{
			return "table-document-template";
		}

		/// <summary>
		/// Records that rows RowNr through RowNr + RowSpan - 1 together need at least
		/// MinimumHeight.
		/// </summary>
		private struct RowConstraint
		{
			private readonly int rowNr;
			private readonly int rowSpan;
			private readonly int minimumHeight;

			public RowConstraint(int theRowNr, int theRowspan, int theMinimumHeight)
			{
				rowNr = theRowNr;
				rowSpan = theRowspan;
				minimumHeight = theMinimumHeight;
			}

			public int RowNr
			{
				get { return rowNr; }
			}

			public int RowSpan
			{
				get { return rowSpan; }
			}

			public int MinimumHeight
			{
				get { return minimumHeight; }
			}
		}
	}
}
