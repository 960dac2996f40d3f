using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.TextEditor
{
    /// <summary>
    /// A surface the auto-completion list draws its items on (in its Paint handler): double
    /// buffered and redrawn whole when resized.
    /// </summary>
    public class Canvas : Panel
    {
        public Canvas()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
    }
}
