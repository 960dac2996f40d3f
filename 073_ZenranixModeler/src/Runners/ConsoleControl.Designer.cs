using System.ComponentModel;
using System.Windows.Forms;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.RALMETIXGui;

namespace Zenranix.Modeler.Runners
{
    public class ConsoleControl : ModelerDockControl
    {
        public RALMETIXRuntimeControl RuntimeControl => runtimeControl;

        #region Component Designer generated code
        private IContainer components;
        private RALMETIXRuntimeControl runtimeControl;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ConsoleControl()
        {
            InitializeComponent();
        }

        protected override void ProjectClosed(Core.IProject project)
        {
            runtimeControl.Clear();
        }

        public void NotifyProjectClosed(Core.IProject project)
        {
            ProjectClosed(project);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.runtimeControl = new RALMETIXRuntimeControl();
            this.SuspendLayout();
            // 
            // runtimeControl
            // 
            this.runtimeControl.Dock = DockStyle.Fill;
            this.runtimeControl.Location = new System.Drawing.Point(0, 0);
            this.runtimeControl.Name = "runtimeControl";
            this.runtimeControl.Size = new System.Drawing.Size(512, 360);
            this.runtimeControl.TabIndex = 0;
            // 
            // ConsoleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.runtimeControl);
            this.Name = "MxSlotDock";
            this.Size = new System.Drawing.Size(512, 360);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
