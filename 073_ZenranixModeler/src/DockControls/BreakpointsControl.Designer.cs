using System.ComponentModel;

namespace Zenranix.Modeler.DockControls
{
    partial class BreakpointsControl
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
            this.grdBreakpoints = new global::Zenranix.Modeler.Utility.Grids.Grid();
            this.SuspendLayout();
            // 
            // grdBreakpoints
            // 
            this.grdBreakpoints.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.grdBreakpoints.Location = new global::System.Drawing.Point(0, 0);
            this.grdBreakpoints.Name = "grdBreakpoints";
            this.grdBreakpoints.TabIndex = 11;
            // 
            // BreakpointsControl
            // 
            this.Controls.Add(this.grdBreakpoints);
            this.Name = "BreakpointsControl";
            this.ResumeLayout(false);

        }

        #endregion
        private global::Zenranix.Modeler.Utility.Grids.Grid grdBreakpoints;
    }
}
