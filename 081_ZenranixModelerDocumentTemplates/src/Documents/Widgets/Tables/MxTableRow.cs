/*
 * Models a table row that owns an undo-aware list of cells plus the condition settings used for
 * conditional formatting. The constructor seeds one ordinary cell. Both factory methods clear that
 * seed and then add a given number of cells, all spanned or all ordinary. Checking, deletion and
 * the enclosing entity are all handled through the parent table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables
{
    [ModelClass("DocumentTemplates", "TableRow", SdkName = "DocumentTemplates$TableRow")]
    [UINameAttribute("Table row")]
    [SelectableElement]
    public sealed class MxTableRow : DocumentObject<MxTable>, IDeletable, IHasConditionalFormatting, IBox
    {
        readonly UndoAwareList<MxTableCell> cells;
        ConditionSettings conditionSettings;
        public Rectangle Rectangle { get; set; }

        public static MxTableRow RowWithSpannedCells(MxTable table, int count)
        {
            MxTableRow row = new MxTableRow(table);
            // Clearing removes the constructor's seed cell, so the row ends with exactly count
            // cells. A count of 0 gives an empty row.
            row.cells.Clear();
            for (int i = 0; i < count; i++)
            {
                // Every cell here is marked as part of a span, for example three cells for count
                // 3.
                row.cells.Add(new MxTableCell(row, true));
            }
            return row;
        }

        public static MxTableRow RowWithCells(MxTable table, int count)
        {
            MxTableRow row = new MxTableRow(table);
            row.cells.Clear();
            for (int i = 0; i < count; i++)
            {
                // Matches RowWithSpannedCells, except that every cell is an ordinary cell.
                row.cells.Add(new MxTableCell(row, false));
            }
            return row;
        }

        public int Count
        {
            get { return cells.Count; }
        }

        [UIContainer]
        public MxTable UIContainer
        {
            get { return Container; }
        }

        public IEntity FindEnclosingEntity()
        {
            return Container.FindEnclosingEntity();
        }

        public Identifier<IAttr> ConditionalFormattingAttribute
        {
            // The attribute id comes from ConditionSettings. The setter leaves the row unchanged.
            get { return ConditionSettings.AttributeId; }
            set { }
        }

        internal void Check(IProblems problems)
        {
            // Each cell adds its findings to the same problems collection, in cell order.
            foreach (MxTableCell cell in cells)
            {
                cell.Check(problems);
            }
        }

        public bool CanBeDeleted()
        {
            // The table decides whether any row may be deleted. This row's identity plays no part
            // in that check.
            return Container.CanDeleteRow();
        }

        public void Delete()
        {
            // Looks up the row's index at delete time, then the table removes the row at that
            // index.
            int rowIndex = Container.FindRowIndex(this);
            Container.DeleteRow(rowIndex);
        }

        public MxTableRow(MxTable container) : base(container)
        {
            // Starts every row with one ordinary cell, which the factory methods clear before
            // refilling.
            cells = new UndoAwareList<MxTableCell>(this, new [] { new MxTableCell(this, false) });
            // The condition settings are created with this row as their owner.
            conditionSettings = new ConditionSettings(this);
        }

        [ModelProperty(SdkName = "cells",
            Retention = RetentionType.Nesting)]
        public IList<MxTableCell> Cells
        {
            get { return cells; }
        }

        [ModelProperty(SdkName = "conditionSettings",
            Retention = RetentionType.Nesting)]
        public ConditionSettings ConditionSettings
        {
            get { return conditionSettings; }
            private set
            {
                // Rejecting null, then pointing the settings back at this row, keeps
                // ConditionSettings non-null and owned by the row.
                if (value == null) throw new ArgumentNullException("value");
                conditionSettings = value;
                value.Container = this;
            }
        }

        public override string GetHelpPageName()
        {
            return "row-document-template";
        }
    }
}
