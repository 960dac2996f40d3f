/*
 * Editor tab that shows a collection's system texts in a grid. Category is sorted, Item is
 * read-only, Text reads and writes CurrentText in the active language, and Parameters lists the
 * parameter names numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Grids;

namespace Zenranix.Modeler.Texts
{
	public class SystemTextsForm : TabbedEditorControl
	{
		private Zenranix.Modeler.Utility.Grids.Grid grdSystemTexts;
		private IContainer components;

		public SystemTextsForm(SystemTextCollection systemTextCollection) : base(systemTextCollection)
		{
			InitializeComponent();

			// The list is handed over as a delegate rather than as a value.
			grdSystemTexts.Init(() => systemTextCollection.SystemTexts, InitGrid);
		}

		private void InitGrid(IGridConfig<SystemText> config)
		{
			config.AddTextColumn("Category", 20, t => t.SystemTextInfo.Category).Sort(true);
			config.AddTextColumn("Item", 20, t => t.SystemTextInfo.Item);
			config.AddTextColumn("Text", 40, t => t.CurrentText)
				.Set((t, v) => t.CurrentText = v);
			config.AddTextColumn("Parameters", 20, ShowParameters);
		}

		private string ShowParameters(SystemText systemText)
		{
			IEnumerable<string> strings =
				systemText.SystemTextInfo.Parameters.Select((t, i) => (i + 1).ToString() + " = " + t);

			return String.Join(",", strings);
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			grdSystemTexts.SelectObject(focusInfo.Element);
		}

		public override string Title
		{
			get { return "System Texts"; }
		}

		public override void RebuildContents()
		{
			grdSystemTexts.Rebuild();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.grdSystemTexts = new Zenranix.Modeler.Utility.Grids.Grid();
			this.SuspendLayout();
			// 
			// grdSystemTexts
			// 
			this.grdSystemTexts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdSystemTexts.Location = new System.Drawing.Point(0, 0);
			this.grdSystemTexts.Name = "grdSystemTexts";
			this.grdSystemTexts.Size = new System.Drawing.Size(672, 538);
			this.grdSystemTexts.TabIndex = 0;
			// 
			// SystemTextsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.grdSystemTexts);
			this.Name = "SystemTextsForm";
			this.Size = new System.Drawing.Size(672, 538);
			this.ResumeLayout(false);

		}
	}
}
