/*
 * Base class for modeler document tabs that adds Ctrl+F4 to close the tab.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Zenranix.Modeler.Common
{
    public class ModelerTab : TD.SandDock.UserTabbedDocument
    {
        private IContainer components;

        protected ModelerTab()
        {
            InitializeComponent();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var e = new KeyEventArgs(keyData);

            // 0x0100 is WM_KEYDOWN. Only Ctrl alone with F4 matches; adding Shift or Alt falls
            // through to the base. Returning true marks the key as handled.
            if (msg.Msg == 0x0100 && e.Modifiers == Keys.Control && e.KeyCode == Keys.F4)
            {
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
