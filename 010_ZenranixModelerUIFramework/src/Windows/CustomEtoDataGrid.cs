using System.Windows.Input;
using Eto.Wpf.Forms.Controls;

namespace Zenranix.Modeler.UIFramework.Windows
{
    class CustomEtoDataGrid : EtoDataGrid
    {
        /// <summary>
        /// The base is never called, so no key reaches WPF's preview key handling on this grid.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //base.OnPreviewKeyDown(e) further triggers Eto framework's
            //gain focus handling via KeyboardNavigation.
            //This causes add-in exceptions such as MF-7019.
            //We reduce the impact by bypassing the key down handling at the root.
        }
    }
}
