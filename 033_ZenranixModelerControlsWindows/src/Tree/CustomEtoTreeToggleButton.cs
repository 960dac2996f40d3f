using System.Windows.Input;
using Eto.Wpf.CustomControls.TreeGridView;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
    internal class CustomEtoTreeToggleButton : TreeToggleButton
    {
        /// <summary>
        /// Only InvalidCastException is swallowed; any other exception from the base handler still
        /// propagates.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            try
            {
                base.OnPreviewMouseLeftButtonDown(e);
            }
            catch (System.InvalidCastException)
            {
                // base.OnMouseLeftButtonDown assumes link button is clicked, but it is possible that the header is clicked, which results with a InvalidCastException.
            }
        }
    }
}
