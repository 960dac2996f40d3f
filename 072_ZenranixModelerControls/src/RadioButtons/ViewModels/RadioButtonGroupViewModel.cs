/*
 * Model for a group of mutually exclusive buttons. It owns an ordered Items list of buttons and
 * separators, which RadioButtonGroup watches to rebuild its controls. Each AddButton overload
 * creates a button of one kind, sets the IsFirst and IsLast flags, subscribes to its property
 * changes and then appends it. When any button becomes checked, the group clears every other
 * button and raises SelectedButton.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.RadioButtons.ViewModels
{
    public class RadioButtonGroupViewModel : ViewModel
    {
        public RadioButtonGroupViewModel(RadioButtonKind radioButtonKind)
        {
            ButtonKind = radioButtonKind;
        }

        public RadioButtonKind ButtonKind { get; }

        /// <summary>
        /// Adding to this collection raises CollectionChanged, and RadioButtonGroup rebuilds its
        /// strip in response.
        /// </summary>
        public ObservableCollection<IRadioButtonGroupItem> Items { get; } = new ObservableCollection<IRadioButtonGroupItem>();

        public System.Collections.Generic.IEnumerable<RadioButtonViewModel> Buttons => Items.OfType<RadioButtonViewModel>();

        /// <summary>
        /// Null when no button is checked, which happens at the start or after a checked button is
        /// unchecked directly.
        /// </summary>
        public RadioButtonViewModel SelectedButton => Buttons.FirstOrDefault(b => b.Checked);

        /// <summary>
        /// An icon-and-label button uses the legacy kind, whose single icon serves for both states.
        /// </summary>
        public RadioButtonViewModel AddButton(Action action, Image icon, LocalizableString? label = null, LocalizableString? toolTip = null, bool @checked = false, LocalizableString? description = null)
        {
            var button = new RadioButtonViewModel(icon, label, toolTip, @checked, action, description);
            InitViewModel(button);
            return button;
        }

        /// <summary>
        /// A default icon with an optional selected icon produces an Icon-kind button, which swaps
        /// icons as it is checked and hovered.
        /// </summary>
        public RadioButtonViewModel AddButton(Action action, Image defaultIcon, Image selectedIcon = null, LocalizableString? toolTip = null, bool @checked = false, LocalizableString? description = null)
        {
            var button = new RadioButtonViewModel(defaultIcon, selectedIcon, toolTip, @checked, action, description);
            InitViewModel(button);
            return button;
        }

        /// <summary>
        /// A label with no icon produces a Text-kind button.
        /// </summary>
        public RadioButtonViewModel AddButton(Action action, LocalizableString? label = null, LocalizableString? toolTip = null, bool @checked = false, LocalizableString? description = null)
        {
            var button = new RadioButtonViewModel(label, toolTip, @checked, action, description);
            InitViewModel(button);
            return button;
        }

        /// <summary>
        /// Silently does nothing unless the group is legacy, since non-legacy groups use delimiters
        /// instead.
        /// </summary>
        public void AddSeparator()
        {
            if (ButtonKind == RadioButtonKind.Legacy)
            {
                Items.Add(new RadioButtonGroupSeparatorItem());
            }
        }

        /// <summary>
        /// Order matters: the flags must be set before Add, which reads the last item before the
        /// new one arrives, and before the group rebuild that Add triggers. The subscription is
        /// made before Add so that no Checked change is missed.
        /// </summary>
        private void InitViewModel(RadioButtonViewModel viewModel)
        {
            UpdateButtonsState(viewModel);
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            Items.Add(viewModel);
        }

        private void UpdateButtonsState(RadioButtonViewModel newRadioButtonViewModel)
        {
            // The first item added is marked first. After that, the previous item loses IsLast,
            // but only if that item is a button.
            if (Items.Count == 0)
            {
                newRadioButtonViewModel.IsFirst = true;
            }
            else if (Items.Last() is RadioButtonViewModel last)
            {
                last.IsLast = false;
            }

            newRadioButtonViewModel.IsLast = true;
        }

        /// <summary>
        /// Setting the others to false re-enters this method with Checked false, and that pass only
        /// raises SelectedButton. Unchecking never checks another button.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs args)
        {
            var changedViewModel = (RadioButtonViewModel)sender;
            if (changedViewModel.Checked)
            {
                // Don't use Items here, we can have separators in there which are also RadioButtonGroupItems
                Buttons.Where(vm => vm != changedViewModel).ForEach(vm => { vm.Checked = false; });
            }

            OnPropertyChanged(nameof(SelectedButton));
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not RadioButtonViewModel radioButtonViewModel)
            {
                return;
            }

            if (e.PropertyName == nameof(RadioButtonViewModel.Checked))
            {
                OnCheckedChanged(radioButtonViewModel, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only buttons hold subscriptions and need disposing; separator markers have
                // neither.
                Buttons.ForEach(item =>
                {
                    item.PropertyChanged -= OnViewModelPropertyChanged;
                    item.Dispose();
                });
            }

            base.Dispose(disposing);
        }
    }
}
