using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Handler(typeof(PropertiesTextArea.IPropertiesTextAreaHandler))]
    internal partial class PropertiesTextArea : Zenranix.Modeler.Controls.TextBoxes.TextArea
    {
        // Remove the limit of the number of characters to prevent the text area from cutting off the entered text
        private const int UNLIMITED_LENGTH = 0;
    }
}
