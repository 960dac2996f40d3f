/*
 * A WinForms user control that hosts a Chromium browser for a page editor, plus a toolbar. The
 * public methods pass JavaScript object registration, script execution and dev tools straight to
 * that browser. The toolbar offers Reload and an Edit mode button that calls OpenCSharpEditor, and
 * it adds a Developer tools button only when experimental features are on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.WebPageEditors {
    public partial class CefHostControl : UserControl {
        private IContainer components;
        private readonly ChromiumWebBrowser webBrowser;

        public CefHostControl(string address) {
            InitializeComponent();

            // The browser is created with an empty address; the real address, captured by the
            // lambda, is loaded only once the initialized event reports true.
            webBrowser = new ChromiumWebBrowser("");
            webBrowser.IsBrowserInitializedChanged += (o, args) => {
                if (args.IsBrowserInitialized)
                    webBrowser.Load(address);
            };

            Controls.Add(webBrowser);
            Controls.Add(CreateToolStrip());
        }

        public void RegisterJsObject(string name, object obj) {
            webBrowser.RegisterJsObject(name, obj, null);
        }

        public void RegisterAsyncJsObject(string name, object obj) {
            webBrowser.RegisterAsyncJsObject(name, obj, null);
        }

        public void ExecuteScriptAsync(string methodName, params object[] args) {
            webBrowser.ExecuteScriptAsync(methodName, args);
        }

        public void ShowDevTools() {
            webBrowser.ShowDevTools();
        }

        private ToolStrip CreateToolStrip() {
            var toolStrip = new ToolStrip();
            // Reload runs location.reload() inside the page rather than calling a browser-side
            // API.
            toolStrip.Items.Add(new ToolStripButton("Reload", Icons.Refresh, (s, e) => webBrowser.ExecuteScriptAsync("location.reload();")) {
                Alignment = ToolStripItemAlignment.Right
            });
            // Checked once at construction, so toggling experimental features later does not add
            // or remove the button.
            if (ModelerGui.Instance.IncludeExperimentalFeatures) {
                toolStrip.Items.Add(new ToolStripButton("Developer tools", null, (s, e) => webBrowser.ShowDevTools()) {
                    Alignment = ToolStripItemAlignment.Right
                });
            }

            toolStrip.Items.Add(new ToolStripButton("Edit mode", Icons.LayoutSwitchMode, (s, e) => OpenCSharpEditor()) {
                Alignment = ToolStripItemAlignment.Right
            });
            return toolStrip;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
