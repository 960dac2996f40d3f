/*
 * Models a table column that carries only its layout rectangle and its delete rules: a column can
 * be deleted only while the table has more than one column.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables
{
    [UINameAttribute("Table column")]
    [SelectableElement]
    public class MxTableColumn : DocumentObject<MxTable>, IDeletable, IBox
    {
        public MxTableColumn(MxTable table) : base(table) {}

        public Rectangle Rectangle { get; set; }

        [UIContainer]
        public MxTable UIContainer
        {
            get { return Container; }
        }

        public bool CanBeDeleted()
        {
            // With two columns this returns true; with one it returns false.
            return Container.Columns.Count > 1;
        }

        public void Delete()
        {
            // Looks up the column's index at delete time, then the table removes the column at
            // that index.
            int index = Container.FindColumnIndex(this);
            Container.DeleteColumn(index);
        }

        public override string GetHelpPageName()
        {
            return "table-document-template";
        }
    }
}
