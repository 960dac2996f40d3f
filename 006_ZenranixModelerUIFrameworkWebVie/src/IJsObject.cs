/*
 * An object that WebViewSpec exposes to page JavaScript under its Name.
 */
namespace Zenranix.Modeler.UIFramework.WebView
{
    public interface IJsObject
    {
        
        string Name { get; }
    }
}
