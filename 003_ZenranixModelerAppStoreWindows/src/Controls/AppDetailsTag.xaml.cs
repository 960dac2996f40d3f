/*
 * A tag caption that raises OnClick with its tag when left-clicked.
 */
using System;
using System.Windows.Input;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public partial class AppDetailsTag
    {
        public event Action<MxTag> OnClick;

        private readonly MxTag tag;

        public AppDetailsTag(MxTag tag)
        {
            InitializeComponent();

            this.tag = tag;
            txtCaption.Text = tag.Caption;
        }

        private void txtName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnClick?.Invoke(tag);
        }
    }
}
