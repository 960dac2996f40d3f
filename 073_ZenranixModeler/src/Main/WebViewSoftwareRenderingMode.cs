/*
 * Tri-state choice for web view software rendering: Yes, Auto or No.
 */
namespace Zenranix.Modeler.Main
{
    public enum WebViewSoftwareRenderingMode
    {
        Yes,
        Auto,
        No
    }
}
