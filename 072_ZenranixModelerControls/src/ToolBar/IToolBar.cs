/*
 * Builds a toolbar by adding items one call at a time. Each Add method returns the item's view
 * model, which is marked NotNull, and takes an alignment that is Left by default, except for the
 * zoom combo box, which defaults to Right. Labels and tool tips are optional and null by default.
 * The toolbar is disposable, exposes its visibility, can be cleared and can focus an item's view
 * model. It raises SearchBoxKeyDown with Eto key arguments, and the using aliases keep
 * KeyEventArgs and RadioButtonViewModel from resolving to types in the other imported namespaces.
 */
using System;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System.Windows.Input;
using Eto.Forms;
using KeyEventArgs = Eto.Forms.KeyEventArgs;
using RadioButtonViewModel = Zenranix.Modeler.Controls.ToolBar.ViewModels.RadioButtonViewModel;

namespace Zenranix.Modeler.Controls.ToolBar
{
    public interface IToolBar : IDisposable
    {
        /// <summary>
        /// Carries Eto's KeyEventArgs through the alias, not the type of the same name from
        /// System.Windows.Input.
        /// </summary>
        event EventHandler<KeyEventArgs> SearchBoxKeyDown;

        /// <summary>
        /// The two AddButton overloads differ only in what the click runs. This one takes an
        /// optional Action that is null by default, and the next one takes an ICommand.
        /// automationId is an optional string in both.
        /// </summary>
        [NotNull]
        ButtonViewModel AddButton(
            Image icon,
            Action action = null,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            string automationId = null
        );

        [NotNull]
        ButtonViewModel AddButton(
            Image icon,
            ICommand command,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            string automationId = null
        );

        /// <summary>
        /// items and selectedItem are LocalizableString values, and icon and label may be null.
        /// </summary>
        [NotNull]
        ComboBoxViewModel AddComboBox(
            System.Collections.Generic.IEnumerable<LocalizableString> items,
            LocalizableString selectedItem,
            [CanBeNull] Image icon = null,
            [CanBeNull] LocalizableString? label = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        /// <summary>
        /// zoomFactors may be null. canvas is an ICanZoom, whose ZoomFactor, ZoomTo and Zoom event
        /// let a control read and change its zoom.
        /// </summary>
        [NotNull]
        ComboBoxViewModel AddZoomComboBox(
            ICanZoom canvas,
            [CanBeNull] float[] zoomFactors = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Right
        );

        [NotNull]
        IconViewModel AddIcon(Image icon, ToolBarItemAlignment alignment = ToolBarItemAlignment.Left);

        [NotNull]
        LabelViewModel AddLabel(LocalizableString label, ToolBarItemAlignment alignment = ToolBarItemAlignment.Left);

        /// <summary>
        /// This overload takes the menu items first. The overload below takes icon and label first,
        /// and there label has no default and must be passed.
        /// </summary>
        [NotNull]
        MenuViewModel AddMenu(
            System.Collections.Generic.ICollection<MenuItemModel> menuItems,
            Image icon = null,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        /// <summary>
        /// The same menu button, for the callers that give the icon and label first.
        /// </summary>
        [NotNull]
        MenuViewModel AddMenu(
            Image icon,
            LocalizableString? label,
            System.Collections.Generic.ICollection<MenuItemModel> menuItems,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        /// <summary>
        /// Returns RadioButtonGroupViewModel from RadioButtons.ViewModels, while AddRadioButton
        /// returns the toolbar's own RadioButtonViewModel through the alias.
        /// </summary>
        [NotNull]
        RadioButtonGroupViewModel AddRadioButtonGroup(
            RadioButtons.RadioButtonKind radioButtonKind,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        /// <summary>
        /// throttlingTimeout defaults to ThrottlingTimeout.Default, which is 300, and Short, at
        /// 150, is the other choice.
        /// </summary>
        [NotNull]
        SearchBoxViewModel AddSearchBox(
            LocalizableString placeholderText,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            ThrottlingTimeout throttlingTimeout = ThrottlingTimeout.Default
        );

        /// <summary>
        /// Buttons added under the same group name act as one radio group: checking one unchecks
        /// the others. A click checks the button, then runs the action.
        /// </summary>
        [NotNull]
        RadioButtonViewModel AddRadioButton(
            string groupName,
            Image image,
            Action action,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            bool radioChecked = false,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        /// <summary>
        /// Same as above, with plain-text label and tool tip.
        /// </summary>
        [NotNull]
        RadioButtonViewModel AddRadioButton(
            string groupName,
            Image image,
            Action action,
            string label = null,
            string toolTip = null,
            bool isInitiallySelected = false,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        [NotNull]
        ToggleButtonViewModel AddToggleButton(
            Image icon,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            bool @checked = false,
            ToggleButtonHighlightType highlightType = ToggleButtonHighlightType.Default,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left
        );

        void AddSeparatorIfNecessary(ToolBarItemAlignment alignment = ToolBarItemAlignment.Left);
        /// <summary>
        /// Takes the view model of an item rather than the item itself.
        /// </summary>
        void Focus(ViewModel viewModel);
        void Clear();
        bool Visible { get; set; }
    }
}
