/*
 * One page button of the template pager, with a fixed page index and a change-notifying active
 * flag.
 */
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels
{
    internal class PagerItem: ViewModel
    {
        private bool _isActive;

        public PagerItem(int index)
        {
            this.Index = index;
        }

        /// <summary>
        /// Zero-based; SetActivePagerItem compares it with the requested page.
        /// </summary>
        public int Index { get; }

        public bool IsActive
        {
            get { return this._isActive; }
            set { SetField(ref this._isActive, value, nameof(IsActive)); }
        }
    }
}
