using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Handler(typeof(PropertiesTextBox.IPropertiesTextBoxHandler))]
	internal partial class PropertiesTextBox : TextBox
	{
        // Remove the limit of the number of characters to prevent the text box from cutting off the entered text
        private const int UNLIMITED_LENGTH = 0;
    }
}
