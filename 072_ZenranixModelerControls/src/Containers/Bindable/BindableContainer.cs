/*
 * Keeps one control per view model in sync with a collection. Setting DataStore rebuilds every
 * control, and later collection change events become matching inserts, removals, swaps or
 * rebinding on the container adapter, whose control is this panel's content. The item template
 * builder creates each control and binds it to its view model through DataContext. The container
 * follows one collection at a time and unsubscribes when the store is replaced or the panel is
 * disposed.
 */
using Eto.Forms;
using Zenranix.Common;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Containers.Bindable
{
    public class BindableContainer<TItemTemplate, TItemViewModel> : Panel where TItemTemplate : Control
    {
        private readonly IContainerAdapter containerAdapter;
        private readonly IItemTemplateBuilder<TItemTemplate, TItemViewModel> itemTemplateBuilder;
        private INotifyCollectionChanged dataStore;

        [UsedImplicitly]
        public virtual IEnumerable<TItemViewModel> DataStore
        {
            // Returns an empty sequence rather than null when no store is set or the stored
            // collection does not enumerate TItemViewModel.
            get => dataStore as IEnumerable<TItemViewModel> ?? Enumerable.Empty<TItemViewModel>();
            set
            {
                // The old collection is unsubscribed first, so its later changes no longer reach
                // this container.
                if (dataStore != null)
                {
                    dataStore.CollectionChanged -= UpdateInternalCollection;
                }

                dataStore = GetOrCreateCollection(value);

                // Controls are rebuilt before subscribing, so the rebuild reflects the new store's
                // contents at this moment.
                ResetControls();

                if (dataStore != null)
                {
                    dataStore.CollectionChanged += UpdateInternalCollection;
                }
            }
        }

        /// <summary>
        /// An input that is already observable is used as is. Any other sequence is copied into a
        /// new ObservableCollection, so later changes to the original are not seen, and null yields
        /// an empty collection.
        /// </summary>
        private static INotifyCollectionChanged GetOrCreateCollection(IEnumerable<TItemViewModel> inputCollection)
        {
            return inputCollection as INotifyCollectionChanged
                ?? (inputCollection == null ? new ObservableCollection<TItemViewModel>()
                    : new ObservableCollection<TItemViewModel>(inputCollection));
        }

        /// <summary>
        /// Uses the default builder, which constructs each template with its parameterless
        /// constructor.
        /// </summary>
        public BindableContainer(IContainerAdapter containerAdapter) : this(containerAdapter, new ItemTemplateBuilder<TItemTemplate, TItemViewModel>()) { }

        public BindableContainer([NotNull] IContainerAdapter containerAdapter, [NotNull] IItemTemplateBuilder<TItemTemplate, TItemViewModel> itemTemplateBuilder)
        {
            this.containerAdapter = containerAdapter ?? throw new ArgumentNullException(nameof(containerAdapter));
            this.itemTemplateBuilder = itemTemplateBuilder ?? throw new ArgumentNullException(nameof(itemTemplateBuilder));
            Content = containerAdapter.Control;
        }

        private void ResetControls()
        {
            var dataStore = DataStore;

            if (dataStore == null)
                return;

            // Clears the adapter and re-inserts everything from index 0, one new control per item.
            containerAdapter.Clear();

            InsertControls(0, dataStore.ToList());
        }

        private void UpdateInternalCollection(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    InsertControls(e.NewStartingIndex, e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveControls(e.OldItems.Count, e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    ReplaceControls(e.OldItems.Count, e.NewItems, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Shifts the items in between; for example, moving one item from index 3 to
                    // index 1 moves controls 1 and 2 to indexes 2 and 3.
                    MoveControls(e.NewItems.Count, e.NewStartingIndex, e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ResetControls();
                    break;
            }
        }

        /// <summary>
        /// Each added view model gets a freshly built control, inserted in order starting at the
        /// event's index.
        /// </summary>
        private void InsertControls(int index, IList addedItems) => containerAdapter.InsertItemsAt(index, addedItems.Cast<TItemViewModel>().Select(itemTemplateBuilder.Create));

        /// <summary>
        /// For index 2 and count 3 this removes positions 2, 3 and 4.
        /// </summary>
        private void RemoveControls(int itemsToRemoveCount, int index)
         => containerAdapter.RemoveItemsAt(Enumerable.Range(index, itemsToRemoveCount));

        private void MoveControls(int itemsToMoveCount, int newIndex, int oldIndex)
        {
            // Exchanges two controls by reading both before writing either.
            void Swap(int toIndex, int fromIndex)
            {
                var tempItemContent = containerAdapter.GetItemAt(toIndex);
                var fromItemContent = containerAdapter.GetItemAt(fromIndex);
                containerAdapter.SetItemAt(toIndex, fromItemContent);
                containerAdapter.SetItemAt(fromIndex, tempItemContent);
            }

            // Each moved item is carried by adjacent swaps, so the items it passes shift by one
            // position and keep their order.
            if (newIndex < oldIndex)
            {
                for (var i = 0; i < itemsToMoveCount; i++)
                {
                    for (var j = oldIndex + i; j > newIndex + i; j--)
                    {
                        Swap(j - 1, j);
                    }
                }
            }
            else
            {
                // When moving forward, items are carried from last to first. Moving one item from
                // 1 to 3 runs Swap(2,1) and then Swap(3,2), which leaves it at 3 and shifts the
                // two it passed back by one.
                for (var i = itemsToMoveCount - 1; i >= 0; i--)
                {
                    for (var j = oldIndex + i; j < newIndex + i; j++)
                    {
                        Swap(j + 1, j);
                    }
                }
            }
        }

        /// <summary>
        /// Reuses the controls already in place, rebinding each one's DataContext to its
        /// replacement view model instead of building new controls.
        /// </summary>
        private void ReplaceControls(int itemsToReplaceCount, IList replacementItems, int index)
        {
            var range = Enumerable.Range(index, itemsToReplaceCount).ToList();

            for (var i = 0; i < itemsToReplaceCount; i++)
            {
                if (i < replacementItems.Count)
                {
                    containerAdapter.GetItemAt(range[i]).DataContext = replacementItems[i];
                }
                else
                {
                    containerAdapter.RemoveItemsAt(new[] { i });
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handler stops the collection from holding a reference to this
                // container through its event.
                if (dataStore != null)
                {
                    dataStore.CollectionChanged -= UpdateInternalCollection;
                }

                dataStore = null;

                // Clearing Content detaches the adapter's control from this panel.
                Content = null;
            }

            base.Dispose(disposing);
        }
    }
}
