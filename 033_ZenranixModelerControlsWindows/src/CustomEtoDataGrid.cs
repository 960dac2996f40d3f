/*
 * A WPF data grid whose preview key-down override does nothing, skipping the base grid's handling.
 */
using System.Windows.Input;
using Eto.Wpf.Forms.Controls;

namespace Zenranix.Modeler.Controls.Windows
{
    public class CustomEtoDataGrid : EtoDataGrid
    {
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
        }
    }
}
