/*
 * View model for one button in a radio group, extending a toggle button with a kind, first and
 * last flags, a description and the icon to show for each state. All three constructors funnel
 * into the icon-and-label one, which sets up legacy defaults and a command that checks the button
 * and then runs the caller's action. The Icon-kind constructor overrides those defaults with
 * separate default and selected icons, and it watches its own Checked changes so it can swap
 * between them. Hover handlers show the selected icon, and leaving restores the icon that matches
 * the checked state.
 */
using System;
using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.RadioButtons.ViewModels
{
    public class RadioButtonViewModel : ToggleButtonViewModel, IRadioButtonGroupItem
    {
        private readonly Image defaultIcon;
        private readonly Image selectedIcon;

        public RadioButtonViewModel(Image defaultIcon, Image selectedIcon, LocalizableString? toolTip, bool @checked, Action action, LocalizableString? description = null)
            : this(@checked ? selectedIcon : defaultIcon, (LocalizableString?)null, toolTip, @checked, action, description)
        {
            this.defaultIcon = defaultIcon;
            this.selectedIcon = selectedIcon;
            ButtonKind = RadioButtonKind.Icon;

            // Only Icon-kind buttons subscribe to themselves, because only they have two different
            // icons; the subscription is removed in Dispose.
            PropertyChanged += OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Passes no icon, so both stored icons are null, and changes the kind from Legacy to Text.
        /// </summary>
        public RadioButtonViewModel(LocalizableString? label, LocalizableString? toolTip, bool @checked, Action action, LocalizableString? description = null)
            : this(null, label, toolTip, @checked, action, description)
        {
            ButtonKind = RadioButtonKind.Text;
        }

        /// <summary>
        /// Kind and icons set here are defaults that the other constructors may overwrite after
        /// chaining.
        /// </summary>
        public RadioButtonViewModel(Image icon, LocalizableString? label, LocalizableString? toolTip, bool @checked, Action action, LocalizableString? description = null)
            : base(icon, label, toolTip, @checked, ToggleButtonHighlightType.Action)
        {
            ButtonKind = RadioButtonKind.Legacy;
            defaultIcon = selectedIcon = icon;
            Description = description ?? LocalizableString.Empty;
            // Clicking always checks the button before running the action, so clicking an already
            // checked button leaves it checked; action may be null.
            Command = new Command((_, _) =>
            {
                Checked = true;
                action?.Invoke();
            });
        }

        public RadioButtonKind ButtonKind { get; }

        public bool IsFirst
        {
            get => isFirst;
            set => SetField(ref isFirst, value, nameof(IsFirst));
        }

        public bool IsLast
        {
            get => isLast;
            set => SetField(ref isLast, value, nameof(IsLast));
        }

        public LocalizableString Description { get; }

        public void OnMouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering always shows the selected icon, and leaving restores the icon for the
            // checked state. For text buttons both icons are null; a legacy button's one icon is both.
            Icon = selectedIcon;
        }

        public void OnMouseLeave(object sender, MouseEventArgs e)
        {
            Icon = Checked ? selectedIcon : defaultIcon;
        }

        public override TViewModel WithAutomationId<TViewModel>([CanBeNull] string staticAutomationId)
        {
            // A null id returns this button unchanged rather than passing the call to the base
            // class.
            return staticAutomationId == null ? (TViewModel)(object)this : base.WithAutomationId<TViewModel>(staticAutomationId);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PropertyChanged -= OnViewModelPropertyChanged;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Restores the icon for the new state, such as selectedIcon when the button becomes
        /// checked.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            Icon = Checked ? selectedIcon : defaultIcon;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Checked))
            {
                OnCheckedChanged(this, e);
            }
        }

        private bool isFirst;
        private bool isLast;
    }
}
