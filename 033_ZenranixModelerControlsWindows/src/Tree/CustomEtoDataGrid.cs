/*
 * A data grid whose inherited preview key-down handling is switched off.
 */
using System.Windows.Input;
using Eto.Wpf.Forms.Controls;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
    internal class CustomEtoDataGrid : EtoDataGrid
    {
        /// <summary>
        /// The body is empty and does not call base, so the inherited handler never runs.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
        }
    }
}
