/*
 * Browser abstraction exposing its Windows Forms Control, document text, and navigation to a
 * location.
 */
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
    public interface IWebBrowser
    {
        Control Control { get; }
        string DocumentText { set; get; }
        void Navigate(string location);
    }
}
