/*
 * Represents one cell of a generic table in the form model and renders it as an HTML table cell
 * when the form is exported. Its class, style, render mode and appearance are kept in undo-aware
 * fields, and its content is held by a MaybeWidget helper that does the actual child removal and
 * replacement. The persisted Db* span values are kept apart from the public row and column
 * indexes, which TableUtil computes. Merging, unmerging and their feasibility checks are all
 * passed to TableUtil. Usage collection, checking and fixing reach the single contained widget
 * only when one is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Security;
using IWidget = Zenranix.Modeler.WebUI.Forms.Widgets.IWidget;
using Zenranix.Modeler.Plugins;

#pragma warning disable 660,661 // == or GetHashCode missing

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    [FocusObject]
    [ModelClass("Forms", "DbTableCell")]
    public class TableCell : DocumentObject<Table>, IFormsElement, IWidgetContainer, ICheckSecurity, IThemable
    {
        /// <summary>
        /// Class and style start as empty strings, so the export skips their attributes until a
        /// value is set.
        /// </summary>
        private readonly UndoAware<string> _class;
        private readonly UndoAware<string> _style;
        private readonly UndoAware<TableCellRenderModeType> _renderMode;
        /// <summary>
        /// Owns the cell's single optional widget and carries out child removal and replacement for
        /// the cell.
        /// </summary>
        private readonly MaybeWidget maybeWidget;
        private readonly UndoAware<Appearance> _appearance;

        public TableCell(Table container)
            : base(container)
        {
            _class = new UndoAware<string>(this, "");
            _style = new UndoAware<string>(this, "");
            _renderMode = new UndoAware<TableCellRenderModeType>(this, TableCellRenderModeType.Default);
            maybeWidget = new MaybeWidget(this);
            // Created holding null and then filled through the Appearance setter, so the new
            // Appearance also gets this cell as its container.
            _appearance = new UndoAware<Appearance>(this, null);
            Appearance = new Appearance(this);
        }

        [ModelProperty("Appearance", RetentionType.Owned)]
        public Appearance Appearance
        {
            get { return _appearance.Value; }
            set
            {
                _appearance.Value = value;
                // A null appearance is stored as is; only a non-null one is attached to this cell.
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("Class", RetentionType.Value)]
        public string Class
        {
            get { return _class.Value; }
            set { _class.Value = value; }
        }

        [ModelProperty("Style", RetentionType.Value)]
        public string Style
        {
            get { return _style.Value; }
            set { _style.Value = value; }
        }

        [ModelProperty("RenderMode", RetentionType.Default)]
        public TableCellRenderModeType RenderMode
        {
            get { return _renderMode.Value; }
            set { _renderMode.Value = value; }
        }

        public Widget Widget
        {
            get { return maybeWidget.Widget; }
            set { maybeWidget.Widget = value; }
        }

        public MaybeWidget MaybeWidget
        {
            get { return maybeWidget; }
        }

        /// <summary>
        /// The widget as persisted under the model name "Widget", read and written through the same
        /// MaybeWidget as Widget.
        /// </summary>
        [ModelProperty("Widget", RetentionType.Default)]
        public Widget StorageWidget
        {
            get { return maybeWidget.StorageWidget; }
            set { maybeWidget.StorageWidget = value; }
        }

        /// <summary>
        /// The four Db* values are the stored span; the public index properties below are computed
        /// by TableUtil instead.
        /// </summary>
        [ModelProperty("LeftColumnIndex", RetentionType.Default)]
        internal int DbLeftColumnIndex { get; set; }

        [ModelProperty("TopRowIndex", RetentionType.Default)]
        internal int DbTopRowIndex { get; set; }

        [ModelProperty("Width", RetentionType.Default)]
        internal int DbWidth { get; set; }

        [ModelProperty("Height", RetentionType.Default)]
        internal int DbHeight { get; set; }

        /// <summary>
        /// Last row covered, counting the top row itself: top 3 with height 2 gives 4.
        /// </summary>
        internal int DbBottomRowIndex { get { return DbTopRowIndex + DbHeight - 1; } }

        /// <summary>
        /// Last column covered: left 1 with width 3 gives 3.
        /// </summary>
        internal int DbRightColumnIndex { get { return DbLeftColumnIndex + DbWidth - 1; } }

        public Table Table { get { return Container; } }

        public override string ToString()
        {
            return TableUtil.CellToString(this);
        }

        public void RemoveChild(IFormsElement child)
        {
            maybeWidget.RemoveChild(child);
        }

        /// <summary>
        /// The container's form of the call: one widget takes the child's place.
        /// </summary>
        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            // Single() throws InvalidOperationException unless the sequence holds exactly one
            // widget, so a cell never takes several replacements.
            ReplaceChild(child, replacements.Single());
        }

        public void ReplaceChild(IWidget child, IWidget replacement)
        {
            maybeWidget.ReplaceChild(child, replacement);
        }

        public IEnumerable<IntVector2> GetLocations()
        {
            int top = TopRowIndex;
            int height = Height;
            int left = LeftColumnIndex;
            int width = Width;
            return GetLocations(left, top, width, height);
        }

        /// <summary>
        /// Lists every grid position the span covers, with the column as the first component and
        /// columns in the outer loop. Left 1, top 2, width 2, height 2 gives (1,2), (1,3), (2,2),
        /// (2,3). A width or height of 0 gives an empty sequence.
        /// </summary>
        public static IEnumerable<IntVector2> GetLocations(int leftColumnIndex, int topRowIndex, int width,
                                                           int height)
        {
            // Row indexes are built once and reused for every column.
            List<int> rowIndexes = Enumerable.Range(topRowIndex, height).ToList();
            return Enumerable.Range(leftColumnIndex, width).
                SelectMany(columnIndex => rowIndexes,
                           (columnIndex, rowIndex) => new IntVector2(columnIndex, rowIndex));
        }

        IFormsElementContainer IFormsElement.Container
        {
            get { return Container; }
            // The cast throws InvalidCastException when the new container is not a Table.
            set { Container = (Table)value; }
        }

        public int TopRowIndex
        {
            get { return TableUtil.TopRowIndex(this); }
        }

        public int BottomRowIndex
        {
            get { return TableUtil.BottomRowIndex(this); }
        }

        public int LeftColumnIndex
        {
            get { return TableUtil.LeftColumnIndex(this); }
        }

        public int RightColumnIndex
        {
            get { return TableUtil.RightColumnIndex(this); }
        }

        public int Height
        {
            get { return TableUtil.Height(this); }
        }

        public int Width
        {
            get { return TableUtil.Width(this); }
        }

        internal void WriteTemplate(FormWriter formWriter, IWebExportContext context)
        {
            System.Xml.XmlTextWriter writer = formWriter.Writer;
            // Header cells are written as th and all others as td.
            writer.WriteStartElement(RenderMode == TableCellRenderModeType.Header ? "th" : "td");
            // The padding class is placed before the minified user class and carries its own
            // trailing space.
            writer.WriteAttributeIfNotEmpty("class", GetNoPaddingClass() + StringUtil.Minify(Class));
            writer.WriteAttributeIfNotEmpty("style", StringUtil.Minify(Style));
            // colspan and rowspan appear only for spans larger than one, so a 1x1 cell has neither
            // attribute.
            if (Width > 1) writer.WriteAttributeString("colspan", Width.ToString());
            if (Height > 1) writer.WriteAttributeString("rowspan", Height.ToString());
            if (Widget != null) formWriter.WriteWidget(Widget, context);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns "nopadding " when the cell holds a nested Table directly, or a DataView whose
        /// only widget is a Table. Otherwise it returns an empty string.
        /// </summary>
        private string GetNoPaddingClass()
        {
            return Widget is Table || (Widget is EntityWidgets.DataViews.DataView dataView && dataView.Widgets.Count == 1 && dataView.Widgets[0] is Table)
                       ? "nopadding "
                       : "";
        }

        public void CollectUsages(Usages usages)
        {
            // The widget's usages are those the walk over its storage objects collects.
            if (Widget != null)
                foreach (var usage in Usages.Collect(Widget).GetAllUsages())
                    usages.AddUsage(usage);
        }

        public void Check(Problems problems)
        {
            if (Widget != null) Widget.Check(problems);
        }

        public void MergeRight()
        {
            TableUtil.MergeRight(this);
        }

        public void MergeDown()
        {
            TableUtil.MergeDown(this);
        }

        public Result CanMergeRight()
        {
            return TableUtil.CanMergeRight(this);
        }

        public Result CanMergeDown()
        {
            return TableUtil.CanMergeDown(this);
        }

        public void Unmerge()
        {
            TableUtil.Unmerge(this);
        }

        public Result CanUnmerge()
        {
            return TableUtil.CanUnmerge(this);
        }

        public bool CheckSecurity(ISecurityCheckInfo info)
        {
            // A cell spanning several rows follows the security decision of its top row only.
            return Container.Rows[TopRowIndex].ShouldCheckSecurityInsideThisRow(info);
        }

        public void Fix()
        {
            if (Widget != null) Widget.Fix();
        }

        public void MergeLeft()
        {
            TableUtil.MergeLeft(this);
        }

        public Result CanMergeLeft()
        {
            return TableUtil.CanMergeLeft(this);
        }
    }
}
