/*
 * Code-behind for a spinner user control that only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.Views
{
    public partial class SpinnerControl : UserControl
    {
        public SpinnerControl()
        {
            InitializeComponent();
        }
    }
}
