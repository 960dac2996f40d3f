/*
 * Parses web debugging options and returns the result as one string.
 */
namespace Zenranix.Modeler.Controls.WebBrowser
{
    public interface IWebDebuggingOptionsParser
    {
        string Parse();
    }
}
