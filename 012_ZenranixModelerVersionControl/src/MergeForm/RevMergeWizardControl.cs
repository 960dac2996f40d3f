/*
 * User control whose constructor builds the designer layout of three radio buttons, each with a
 * description label.
 */
namespace Zenranix.Modeler.VersionControl.MergeForm
{
    public partial class RevMergeWizardControl : System.Windows.Forms.UserControl
    {
        public RevMergeWizardControl()
        {
            InitializeComponent();
        }
    }
}
