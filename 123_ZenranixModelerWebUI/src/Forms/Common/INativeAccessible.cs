/*
 * Declares a document object with settable native accessibility settings and a read-only
 * default-accessibility flag.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common {
    public interface INativeAccessible 
        : IDocumentObject {
        AccessibilitySettings NativeAccessibilitySettings { get; set; }
        bool DefaultAccessibility { get; }
    }
}
