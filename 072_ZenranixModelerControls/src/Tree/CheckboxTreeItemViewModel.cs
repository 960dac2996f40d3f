/*
 * Keeps a three-state check value consistent across a tree: true or false when an item and all its
 * checkbox children agree, null when they differ. Setting Checked pushes the value down to every
 * descendant and then recomputes each ancestor. Changes to the child collection recompute this
 * item from its children and pass the result upward.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Collections.Specialized;
    using System.Linq;
    using Zenranix.Common;

    public abstract class CheckboxTreeItemViewModel : TreeItemViewModel
    {
        private bool? _checked;

        protected CheckboxTreeItemViewModel(bool? check = false)
        {
            _checked = check;
            this.AllChildren.CollectionChanged += (s, e) => UpdateCheckedProperty(e);
        }

        private void UpdateCheckedProperty(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    var resetChildren = this.AllChildren.OfType<CheckboxTreeItemViewModel>().ToList();
                    if (resetChildren.Count > 0)
                    {
                        var firstValue = resetChildren[0].Checked;
                        // Example: children true, true, false give null; children all false give
                        // false.
                        var resetValue = resetChildren.All(c => c.Checked == firstValue) ? firstValue : null;
                        SetSelf(resetValue);
                        UpdateParent(resetValue);
                    }

                    break;
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    // Each new item is cast to CheckboxTreeItemViewModel, so adding any other item
                    // type throws here.
                    foreach (CheckboxTreeItemViewModel newItem in e.NewItems)
                    {
                        SetWithNewItem(newItem);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    SetWithRemovedItem();
                    break;
            }
        }

        private void SetWithRemovedItem()
        {
            // Only an indeterminate item is re-evaluated on removal; a true or false value is kept
            // as it is.
            if (Checked != null)
            {
                return;
            }

            var all = this.AllChildren.Cast<CheckboxTreeItemViewModel>().ToList();

            var newValue = all.FirstOrDefault()?.Checked;

            // An empty child list, or a first child that is itself null, leaves this item null.
            if (newValue == null)
            {
                return;
            }

            if (all.Any(child => newValue != child.Checked))
            {
                return;
            }

            SetSelf(newValue);
            UpdateParent(newValue);
        }

        private void SetWithNewItem(CheckboxTreeItemViewModel newChild)
        {
            // The first child sets the value outright; later children can only turn a differing
            // value into null, never bring back agreement.
            if (this.AllChildren.Count == 1)
            {
                SetSelf(newChild.Checked);
                UpdateParent(newChild.Checked);
            }
            else
            {
                if (newChild.Checked != Checked)
                {
                    SetSelf(null);
                    UpdateParent(null);
                }
            }
        }

        public bool? Checked
        {
            get => _checked;
            [UsedImplicitly]
            set
            {
                SetSelfAndDescendents(value);
                UpdateParent(value);
            }
        }

        /// <summary>
        /// A raw write used by the propagation passes, so it starts no further down or up pass,
        /// unlike the Checked setter.
        /// </summary>
        private void SetSelf(bool? value) => this.SetField(ref _checked, value, nameof(Checked));

        private void SetSelfAndDescendents(bool? value)
        {
            SetSelf(value);
            foreach (var c in this.AllChildren.OfType<CheckboxTreeItemViewModel>())
            {
                c.SetSelfAndDescendents(value);
            }
        }

        private void UpdateParent(bool? childNewValue)
        {
            if (!(Parent is CheckboxTreeItemViewModel parentAsCheckbox))
            {
                return;
            }

            // A null child value makes the parent null at once. Otherwise the parent takes the
            // value only if every child has it, and a child that isn't a checkbox item counts as a
            // mismatch. Example: siblings true, true with new value true give true; true, false
            // give null.
            var newValue = !childNewValue.HasValue
                ? null
                : parentAsCheckbox.AllChildren.All(child => child is CheckboxTreeItemViewModel childAsCheckbox
                                                            ? childAsCheckbox.Checked == childNewValue
                                                            : !childNewValue.HasValue) ? childNewValue : null;

            // Recursion goes on until a parent isn't a CheckboxTreeItemViewModel, so the whole
            // ancestor chain is refreshed.
            parentAsCheckbox.SetSelf(newValue);
            parentAsCheckbox.UpdateParent(newValue);
        }
    }
}
