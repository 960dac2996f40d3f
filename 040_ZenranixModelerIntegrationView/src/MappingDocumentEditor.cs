/*
 * Hosts the editor tab for a mapping document, with a toolbar of three buttons above a canvas.
 * Most of the work goes to a MappingCanvas built from the document, this editor and the canvas
 * control. The constructor must create the controls first, because the toolbar images and the
 * MappingCanvas both need them. It then rebuilds the contents once. Delete, focus, property
 * editing and closing are passed on to the MappingCanvas, while the toolbar handlers open the
 * messages view, start automatic mapping or clear all mapping elements.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
	public class MappingDocumentEditor : TabbedEditorControl
	{
		private readonly IMappingDocument mappingDocument;
		private readonly MappingCanvas mappingCanvas;
		private IContainer components;
		private ToolStripEx toolStrip;
		private OpenFileDialog openXsdFileDialog;
		private ToolStripButton btnSelectElements;
		private AutoCanvas autoCanvas;
		private ToolStripButton btnGenerateDomainModel;
		private ToolStripButton btnClearMappings;

		public MappingDocumentEditor(IMappingDocument mappingDocument)
			: base(mappingDocument)
		{
			this.mappingDocument = mappingDocument;
			this.InitializeComponent();
			this.btnSelectElements.Image = Icons.PageStyling;
			this.btnGenerateDomainModel.Image = Icons.Entities;
			this.btnClearMappings.Image = Icons.Clear;
			// Needs autoCanvas, which exists only after InitializeComponent has run.
			this.mappingCanvas = new MappingCanvas(mappingDocument, this, this.autoCanvas);
			this.RebuildContents();
		}

		protected override void EditorClosed()
		{
			this.mappingCanvas.EditorClosed();
		}

		protected override bool CanDelete()
		{
			// Deletion is offered for a single mapping element, or for exactly one ParameterEntity
			// selected together with one ParameterMappingViewGroup; any other selection, such as
			// three objects, falls through to the base rule.
			if (base.Selection.GetSingle() is IObjectMappingElement) return true;
			var selected = base.Selection.Objects.ToList();
			if (selected.Count == 2 && selected.Any(s => s is ParameterEntity) && selected.Any(s => s is ParameterMappingViewGroup)) return true;
			return base.CanDelete();
		}

		protected override void Delete()
		{
			// The canvas tries first, and the base deletion runs only when DeleteEntity returns
			// false.
			if (!this.mappingCanvas.DeleteEntity()) base.Delete();
		}

		public sealed override void RebuildContents()
		{
			// Automatic mapping is offered only while the document has no message definition.
			this.btnGenerateDomainModel.Visible = mappingDocument.MessageDefinitionId == null;
			this.mappingCanvas.RebuildContents();
		}

		public override bool CanEditProperties(object obj)
		{
			return !(obj is Zenranix.Modeler.DomainModels.IAttr) && !(obj is Zenranix.Modeler.DomainModels.IEntity);
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			this.mappingCanvas.FocusElement(focusInfo.Element);
		}

		private void GenerateDomainModel(object sender, EventArgs e)
		{
			this.mappingCanvas.DoGenerateDomainModel();
		}

		private void SelectElements(object sender, EventArgs e)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("MappingDocument", mappingDocument);
			ViewFactory.CreateView(ViewType.Messages, viewParameters);

			// Opening the view may have changed the message definition, so the button's visibility
			// is checked again.
			this.btnGenerateDomainModel.Visible = mappingDocument.MessageDefinitionId == null;
		}

		public void Clear()
		{
			this.Selection.Clear();
			this.autoCanvas.ViewPort.Invalidate();
		}

		public override IConnectorData GetConnectorData()
		{
			var nodes = Projects.Trees.Entities(this.mappingDocument, true, false);
			// When no entity tree is found, the editor returns no connector data.
			return nodes == null ? null : new TreeConnectorData(nodes);
		}

		public override void EditProperties(object obj)
		{
			this.mappingCanvas.EditProperties(obj);
		}

		private void ClearMappings(object sender, EventArgs e)
		{
			// Runs as one named undo step, so the whole clear can be reverted at once.
			UndoManager.Do(mappingDocument, "clear mapping elements", () =>
			{
				mappingDocument.ClearMappingElements();
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		// ReSharper disable once InconsistentNaming
		private void InitializeComponent()
		{
 			this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
			this.btnSelectElements = new System.Windows.Forms.ToolStripButton();
			this.btnGenerateDomainModel = new System.Windows.Forms.ToolStripButton();
			this.btnClearMappings = new System.Windows.Forms.ToolStripButton();
			this.openXsdFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.autoCanvas = new Zenranix.Modeler.Utility.AutoCanvas();
 			this.toolStrip.SuspendLayout();
 			this.SuspendLayout();
 			// 
			// toolStrip
			// 
			this.toolStrip.ClickThrough = true;
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectElements,
            this.btnGenerateDomainModel,
            this.btnClearMappings});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.SuppressHighlighting = false;
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip1";
			// 
			// btnSelectElements
			// 
			this.btnSelectElements.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSelectElements.Name = "btnSelectElements";
			this.btnSelectElements.Size = new System.Drawing.Size(203, 36);
			this.btnSelectElements.Text = "Select elements...";
			this.btnSelectElements.Click += new System.EventHandler(this.SelectElements);
			// 
			// btnGenerateDomainModel
			// 
			this.btnGenerateDomainModel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGenerateDomainModel.Name = "btnGenerateDomainModel";
			this.btnGenerateDomainModel.Size = new System.Drawing.Size(231, 36);
			this.btnGenerateDomainModel.Text = "Map automatically...";
			this.btnGenerateDomainModel.Click += new System.EventHandler(this.GenerateDomainModel);
			// 
			// btnClearMappings
			// 
			this.btnClearMappings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnClearMappings.Name = "btnClearMappings";
			this.btnClearMappings.Size = new System.Drawing.Size(185, 36);
			this.btnClearMappings.Text = "Clear mappings";
			this.btnClearMappings.Click += new System.EventHandler(this.ClearMappings);
			// 
			// openXsdFileDialog
			// 
			this.openXsdFileDialog.DefaultExt = "xsd";
			this.openXsdFileDialog.Filter = "XSD Files (*.xsd)|*.xsd|All Files (*.*)|*.*";
			this.openXsdFileDialog.RestoreDirectory = true;
			this.openXsdFileDialog.SupportMultiDottedExtensions = true;
			this.openXsdFileDialog.Title = "Import XSD File";
 			// 
			// autoCanvas
			// 
			this.autoCanvas.AllowDrop = true;
			this.autoCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoCanvas.Location = new System.Drawing.Point(0, 47);
			this.autoCanvas.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
			this.autoCanvas.Name = "autoCanvas";
			this.autoCanvas.Size = new System.Drawing.Size(641, 301);
			this.autoCanvas.TabIndex = 1;
 			// 
			// MappingDocumentEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.autoCanvas);
			this.Controls.Add(this.toolStrip);
			this.Name = "MappingDocumentEditor";
			this.Size = new System.Drawing.Size(641, 348);
 			this.toolStrip.ResumeLayout(false);
 			this.toolStrip.PerformLayout();
 			this.ResumeLayout(false);
 			this.PerformLayout();

		}
	
	}
}
