using System;
using System.ComponentModel;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    partial class ExportMappingEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportMappingEditor));
            this.toolStrip = new Zenranix.Modeler.Utility.ToolStripEx();
            this.btnSelectElements = new System.Windows.Forms.ToolStripButton();
            this.openXsdFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.autoCanvas = new Zenranix.Modeler.Utility.AutoCanvas();
            this.btnGenerateDomainModel = new System.Windows.Forms.ToolStripButton();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.ClickThrough = true;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectElements,
            this.btnGenerateDomainModel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(641, 25);
            this.toolStrip.SuppressHighlighting = false;
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnSelectElements
            // 
            this.btnSelectElements.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectElements.Image")));
            this.btnSelectElements.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectElements.Name = "btnSelectElements";
            this.btnSelectElements.Size = new System.Drawing.Size(118, 22);
            this.btnSelectElements.Text = "Select elements...";
            this.btnSelectElements.Click += new System.EventHandler(this.btnSelectElements_Click);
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
            this.autoCanvas.Location = new System.Drawing.Point(0, 25);
            this.autoCanvas.Name = "autoCanvas";
            this.autoCanvas.Size = new System.Drawing.Size(641, 323);
            this.autoCanvas.TabIndex = 1;
            // 
            // btnGenerateDomainModel
            // 
            this.btnGenerateDomainModel.Image = global::Zenranix.Modeler.Properties.Resources.entities;
            this.btnGenerateDomainModel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGenerateDomainModel.Name = "btnGenerateDomainModel";
            this.btnGenerateDomainModel.Size = new System.Drawing.Size(124, 22);
            this.btnGenerateDomainModel.Text = "Generate entities...";
            this.btnGenerateDomainModel.Click += new System.EventHandler(this.btnGenerateDomainModel_Click);
            // 
            // ExportMappingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.autoCanvas);
            this.Controls.Add(this.toolStrip);
            this.Name = "ExportMappingEditor";
            this.Size = new System.Drawing.Size(641, 348);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
