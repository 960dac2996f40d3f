/*
 * Wraps an optional search box view model so its text can be read, set and cleared as SearchText,
 * and re-raises the search box's Text changes as SearchText changes. With no search box, reads
 * give null and writes and clears do nothing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar {
    public class CollectionToolBarViewModel : ViewModel {
        private readonly PropertyChangeMonitor propertyChangeMonitor = new PropertyChangeMonitor();

        public CollectionToolBarViewModel(SearchBoxViewModel searchBoxViewModel = null) {
            SearchBoxViewModel = searchBoxViewModel;

            if (SearchBoxViewModel != null) {
                // The monitor holds this subscription, and Dispose clears it so the search box
                // stops calling back into this view model.
                propertyChangeMonitor.AddPropertyEvent(SearchBoxViewModel, nameof(SearchBoxViewModel.Text), () => {
                    OnPropertyChanged(nameof(SearchText));
                });
            }
        }

        public string SearchText {
            get => SearchBoxViewModel?.Text;
            [UsedImplicitly]
            set => SearchBoxViewModel?.SetText(value);
        }

        [CanBeNull]
        internal SearchBoxViewModel SearchBoxViewModel { get; }


        public void ClearSearchText() {
            SearchBoxViewModel?.ClearText();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                propertyChangeMonitor.ClearPropertyEvents();
            }

            base.Dispose(disposing);
        }
    }
}
