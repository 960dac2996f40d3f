/*
 * Dockable tab that embeds the WPF app store control in a Windows Forms ElementHost and forwards
 * its public calls to that control.
 */
using System;
using System.Windows.Forms.Integration;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WindowsShell
{
    public class AppStoreTab : ModelerTab
    {
        private System.ComponentModel.IContainer components;
        private ElementHost elementHost1;
        private AppStoreControl appStoreControl;

        public AppStoreTab(IAppStoreContainer appStoreContainer)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because appStoreControl is only created there.
            appStoreControl.Init(appStoreContainer);
        }

        public void OpenSubCategory(MxSubcategory subCategory)
        {
            appStoreControl.OpenSubCategory(subCategory);
        }

        public void OpenApp(String appId)
        {
            appStoreControl.OpenApp(appId);
        }

        public void SetPrivacyType(PrivacyType privacyType)
        {
            appStoreControl.SetPrivacyType(privacyType);
        }

        public void OpenZenranixSsoModule()
        {
            appStoreControl.OpenZenranixSsoModule();
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The host is docked to fill the tab, so the 550x400 size only applies until layout runs.
        /// CloseAction is set to HideOnly, and the WPF control becomes the host's child.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost1 = new ElementHost();
            this.appStoreControl = new AppStoreControl();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(550, 400);
            this.elementHost1.TabIndex = 0;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.appStoreControl;
            // 
            // AppStoreTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseAction = TD.SandDock.DockControlCloseAction.HideOnly;
            this.Controls.Add(this.elementHost1);
            this.Name = "AppStoreTab";
            this.Text = "App Store";
            this.ResumeLayout(false);
        }
    }
}
