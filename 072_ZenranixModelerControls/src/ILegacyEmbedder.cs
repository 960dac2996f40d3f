using Eto.Forms;

namespace Zenranix.Modeler.Controls;

public interface ILegacyEmbedder
{
    /// <summary>
    /// Hosts the Eto control in a WinForms control, for older WinForms forms.
    /// </summary>
    System.Windows.Forms.Control ToWinForms(Control control);
}
