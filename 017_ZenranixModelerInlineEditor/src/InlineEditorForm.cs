/*
 * Hosts a web-page editor in a UI group and relays text between it and the content manager. The
 * page pulls its first value with "requestInitialValue" and pushes edits with "updateContent"; the
 * manager's update event posts fresh content back to the page. Dispose removes the event
 * subscription.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.InlineEditor
{
    public class InlineEditorForm : DefaultControlSpec, IDisposable
    {
        private readonly IEditorContentFileManager editorContentFileManager;
        private readonly IModelerWebServer server;
        private WebViewSpec webView;

        public InlineEditorForm(IEditorContentFileManager editorContentFileManager, IModelerWebServer server)
        {
            this.editorContentFileManager = editorContentFileManager;
            this.server = server;
            editorContentFileManager.UpdateEditorContent += UpdateEditorValue;
        }

        private void UpdateEditorValue()
        {
            // Before the web view exists, nothing is posted; the page later asks for its value
            // once it has loaded.
            webView?.PostMessage("updateValue", editorContentFileManager.GetContent());
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            // The web view is built only on the first call; later calls add the same instance
            // again, so the loaded page keeps its state.
            if (webView == null)
            {
                webView = grp.AddWebView(server.GetUrl($"/inline-editor/Editor.html"))
                    .SetMessageHandler(OnEditorMessage)
                    .Margin(0);
            }
            else
            {
                grp.Elements.Add(webView);
            }
        }
        

        private void OnEditorMessage(string message, object data)
        {
            switch (message)
            {
                case "requestInitialValue":
                    UpdateEditorValue();
                    break;
                case "updateContent":
                    // The payload is read through dynamic binding and must carry a content member
                    // holding the new text.
                    var content = (string) ((dynamic) data).content;
                    OnContentChangeRequest(content);
                    break;
                case "undoRedo":
                    break;
            }
        }

        private void OnContentChangeRequest(string newValue)
        {
            editorContentFileManager.ContentChangedInWebEditor(newValue);
        }

        public void Dispose()
        {
            editorContentFileManager.UpdateEditorContent -= UpdateEditorValue;
        }
    }
}
