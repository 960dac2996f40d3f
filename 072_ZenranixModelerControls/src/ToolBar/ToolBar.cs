/*
 * Lays out tool bar items in one StackLayout split into left, center and right zones. Each Add
 * method creates a view model and its control, hands the control to AddControl, and returns the
 * view model so the caller can change the item later. AddControl keeps the zones apart with the
 * leftIndex and centerIndex counters and with expanding empty panels as fillers, wrapping each
 * non-Panel control in a ToolBarItemPanel first. Clear disposes the underlying controls and resets
 * the counters and radio groups so the bar can be refilled; Dispose calls it.
 */
using Eto.Drawing;
using Eto.Forms;
using SearchBox = Zenranix.Modeler.Controls.Search.SearchBox;

using System.Windows.Input;

using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.RadioButtons;
using Zenranix.Modeler.Controls.RadioButtons.ViewModels;
using Zenranix.Modeler.Controls.Search;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar.Controls;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using KeyEventArgs = Eto.Forms.KeyEventArgs;
using RadioButtonViewModel = Zenranix.Modeler.Controls.ToolBar.ViewModels.RadioButtonViewModel;

namespace Zenranix.Modeler.Controls.ToolBar {
    public class ToolBar : Panel, IToolBar {
        /// <summary>
        /// Holds every item, including wrappers, fillers and separators, and its item order is the
        /// visual order.
        /// </summary>
        private readonly StackLayout toolBar;
        /// <summary>
        /// Count of left items and also the index where the next left item goes, so left items
        /// occupy indices 0 to leftIndex minus 1.
        /// </summary>
        private int leftIndex;
        /// <summary>
        /// Index just past the last center item, where the next center item goes; it equals
        /// leftIndex until the first center item adds its leading filler, and grows with every left
        /// or center insert.
        /// </summary>
        private int centerIndex;
        /// <summary>
        /// Set once the expanding filler that precedes the right side has been appended, so only
        /// one is added until Clear resets it.
        /// </summary>
        private bool hasRightSideSpaceFiller;
        /// <summary>
        /// Groups radio buttons by name across calls; buttons added with the same groupName share
        /// one list and uncheck each other.
        /// </summary>
        private readonly Dictionary<string, List<RadioButtonViewModel>> radioButtonGroups = new();

        /// <inheritdoc cref="SearchBox.KeyDown"/>
        public event EventHandler<KeyEventArgs> SearchBoxKeyDown;

        /// <summary>
        /// True after any control is added, since every add puts at least one item into the layout.
        /// </summary>
        public bool HasControls => toolBar.Items.Any();

        /// <summary>
        /// The groups and controls laid out in the bar, in order.
        /// </summary>
        internal IEnumerable<StackLayoutItem> Items => toolBar.Items;

        public ToolBar() {
            ID = "ToolBar";
            toolBar = new StackLayout { Style = "ToolBarStyle" };
            Content = toolBar;
        }

        protected override void OnDragOver(DragEventArgs e) {
            // We don't want to set any Drag Effects for our toolbar, so we disable the control being drag-dropped on.
            e.Effects = DragEffects.None;
        }


        #region Add: Buttons

        public ButtonViewModel AddButton(
            Image icon,
            Action action = null,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            string automationId = null) {
            // A null action gives a null command; otherwise the action runs with the sender and
            // arguments ignored.
            Command command = action != null
                ? new Command((_, _) => action())
                : null;

            return AddButton(icon, command, label, toolTip, alignment, automationId);
        }

        public ButtonViewModel AddButton(
            Image icon,
            ICommand command,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            string automationId = null) {
            ButtonViewModel viewModel = new ButtonViewModel(command, icon, label, toolTip);

            if (automationId != null) {
                viewModel.WithAutomationId(automationId);
            }

            Controls.Button button = new Controls.Button(viewModel);
            AddControl(button, alignment);

            return viewModel;
        }

        public RadioButtonGroupViewModel AddRadioButtonGroup(RadioButtonKind radioButtonKind,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            RadioButtonGroupViewModel viewModel = new RadioButtonGroupViewModel(radioButtonKind);
            // This group view model is not linked to the name-keyed groups that AddRadioButton
            // fills.
            ToolBarRadioButtonGroup control = new ToolBarRadioButtonGroup(viewModel) { Style = "ToolbarRadioButtonGroupStyle" };
            AddControl(control, alignment);
            return viewModel;
        }

        /// <summary>
        /// Forwards to the string overload by calling ToString on each LocalizableString; a null
        /// label or tooltip stays null.
        /// </summary>
        public RadioButtonViewModel AddRadioButton(
            string groupName,
            Image image,
            Action action,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            bool radioChecked = false,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) =>
            AddRadioButton(groupName, image, action, label?.ToString(), toolTip?.ToString(), radioChecked, alignment);

        public RadioButtonViewModel AddRadioButton(
            string groupName,
            Image image,
            Action action,
            string label = null,
            string toolTip = null,
            bool isInitiallySelected = false,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            RadioButtonViewModel viewModel = new RadioButtonViewModel(image, label, toolTip, isInitiallySelected, action);
            // The first button with a given groupName creates its list, and later buttons with
            // that name join it.
            if (!radioButtonGroups.TryGetValue(groupName, out List<RadioButtonViewModel> group)) {
                group = new List<RadioButtonViewModel>();
                radioButtonGroups[groupName] = group;
            }
            group.Add(viewModel);
            // Checking one button of a group unchecks the others in it.
            viewModel.PropertyChanged += (sender, e) => {
                // Unchecking the others raises their own PropertyChanged, but their handlers stop
                // at the Checked test, so this does not recurse. Example: with A checked, checking
                // B sets A to false, and A's handler then does nothing.
                if (e.PropertyName == nameof(RadioButtonViewModel.Checked) && viewModel.Checked) {
                    foreach (RadioButtonViewModel other in group.Where(other => other != viewModel)) {
                        other.Checked = false;
                    }
                }
            };
            CheckButton button = new CheckButton(viewModel);
            AddControl(button, alignment);

            return viewModel;
        }

        public ToggleButtonViewModel AddToggleButton(
            Image icon,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            bool @checked = false,
            ToggleButtonHighlightType highlightType = ToggleButtonHighlightType.Default,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            // Unlike a radio button, a toggle's checked state is tied to no other button.
            ToggleButtonViewModel viewModel = new ToggleButtonViewModel(icon, label, toolTip, @checked, highlightType);
            CheckButton button = new CheckButton(viewModel);
            AddControl(button, alignment);

            return viewModel;
        }

        #endregion

        #region Add: Items

        /// <inheritdoc cref="ComboBoxViewModel(LocalizableString, IEnumerable{LocalizableString})"/>
        public ComboBoxViewModel AddComboBox(
            IEnumerable<LocalizableString> items,
            LocalizableString selectedItem,
            Image icon = null,
            LocalizableString? label = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            // Icon and label are added first with the same alignment, so in every zone they appear
            // just before the combo box, in that order.
            if (icon != null) {
                AddIcon(icon, alignment);
            }

            if (label != null) {
                AddLabel(label.Value, alignment);
            }

            ComboBoxViewModel viewModel = new ComboBoxViewModel(selectedItem, items);
            Controls.ComboBox control = new Controls.ComboBox(viewModel) { Style = "ToolBarComboBoxStyle" };
            AddControl(control, alignment);

            return viewModel;
        }

        /// <summary>
        /// Add a zoom combo-box to the tool-bar. Default alignment is <see cref="ToolBarItemAlignment.Right"/>.
        /// </summary>
        /// <inheritdoc cref="ComboBoxViewModel(LocalizableString, IEnumerable{LocalizableString})"/>
        public ComboBoxViewModel AddZoomComboBox(ICanZoom canvas, float[] zoomFactors = null, ToolBarItemAlignment alignment = ToolBarItemAlignment.Right) {
            // A null list falls back to ZoomComboBox.DefaultZoomFactors.
            zoomFactors ??= ZoomComboBox.DefaultZoomFactors;

            // The current canvas zoom and each factor are formatted with P0 as whole percentages,
            // so a factor of 1.5 reads as 150 with the culture's percent sign; the strings are
            // wrapped with Localizations.NotI18n.
            ComboBoxViewModel viewModel = new ComboBoxViewModel(
                Localizations.NotI18n(canvas.ZoomFactor.ToString("P0")),
                zoomFactors.Select(f => Localizations.NotI18n(f.ToString("P0"))));

            ZoomComboBox control = new ZoomComboBox(viewModel, canvas) { Style = "ToolBarComboBoxStyle" };
            AddControl(control, alignment);

            return viewModel;
        }

        public IconViewModel AddIcon(Image icon, ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            IconViewModel viewModel = new IconViewModel(icon);
            Controls.Icon control = new Controls.Icon(viewModel);
            AddControl(control, alignment);

            return viewModel;
        }

        public LabelViewModel AddLabel(LocalizableString label, ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            LabelViewModel viewModel = new LabelViewModel(label);
            Controls.Label control = new Controls.Label(viewModel);
            AddControl(control, alignment);

            return viewModel;
        }

        public MenuViewModel AddMenu(
            ICollection<MenuItemModel> menuItems,
            Image icon = null,
            LocalizableString? label = null,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            MenuViewModel viewModel = new MenuViewModel(icon, label, toolTip, menuItems);
            MenuButton control = new MenuButton(viewModel);
            AddControl(control, alignment);

            return viewModel;
        }

        public MenuViewModel AddMenu(
            Image icon,
            LocalizableString? label,
            ICollection<MenuItemModel> menuItems,
            LocalizableString? toolTip = null,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            return AddMenu(menuItems, icon, label, toolTip, alignment);
        }

        /// <summary>
        /// <inheritdoc cref="SearchBox" path="/summary"/>
        /// </summary>
        /// <returns>The added <see cref="SearchBoxViewModel"/>.</returns>
        public SearchBoxViewModel AddSearchBox(
            LocalizableString placeholderText,
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left,
            ThrottlingTimeout throttlingTimeout = ThrottlingTimeout.Default) {
            SearchBox searchBox = new(throttlingTimeout) { Style = "ToolBarSearchBoxStyle" };
            searchBox.ViewModel.PlaceholderText = placeholderText;
            // Each key press in the search box is re-raised from the tool bar as SearchBoxKeyDown,
            // with the search box as sender.
            searchBox.KeyDown += (sender, args) => SearchBoxKeyDown?.Invoke(sender, args);
            AddControl(searchBox, alignment, expand: true);

            return searchBox.ViewModel;
        }

        public ToolBarItemViewModel AddSpinner(
            ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            ToolBarItemViewModel viewModel = new ToolBarItemViewModel();
            Controls.Spinner control = new Controls.Spinner(viewModel);
            AddControl(control, alignment);

            return viewModel;
        }

        #endregion

        public void AddSeparatorIfNecessary(ToolBarItemAlignment alignment = ToolBarItemAlignment.Left) {
            // Adds a separator only when one would not follow another separator or sit at the very
            // start of the bar.
            if (NeedsSeparator(alignment)) {
                AddControl(new Separator(), alignment);
            }
        }

        public void Focus(ViewModel viewModel) {
            // The first control whose DataContext is the given view model gets focus. Wrapped
            // controls are unwrapped first, so the wrapped control's own DataContext
            // decides.
            toolBar.Items
                .Select(item => RetrieveUnderlyingControl(item.Control))
                .FirstOrDefault(c => c.DataContext == viewModel)
                ?.Focus();
        }


        #region ToolBar management

        /// <summary>
        /// The layout is left items, then for center a filler, the center items and a second
        /// filler, then right items after that second filler. Example on an empty bar: add A left,
        /// B right, C center. A goes to index 0 and both counters become 1; B appends a filler then
        /// B, giving A, F, B; C finds centerIndex equal to leftIndex, inserts a filler at 1 and C
        /// at 2, giving A, F1, C, F, B with centerIndex 3.
        /// </summary>
        protected void AddControl(Control control, ToolBarItemAlignment alignment, bool expand = false) {
            void AddRightSideSpaceFillerIfNecessary() {
                if (hasRightSideSpaceFiller) { return; }

                AddSpaceFiller();
                hasRightSideSpaceFiller = true;
            }

            if (alignment == ToolBarItemAlignment.Left) {
                // A left insert shifts everything after it, so centerIndex moves along with
                // leftIndex.
                Insert(leftIndex++, control, expand);
                centerIndex++;
            }
            else if (alignment == ToolBarItemAlignment.Right) {
                // Right items are appended after a single filler, which pushes them to the right
                // edge.
                AddRightSideSpaceFillerIfNecessary();
                Add(control, expand);
            }
            else {
                // Equal counters mean no center item exists yet, so the center zone first gets its
                // leading filler; the trailing filler keeps the center items between two expanding
                // fillers.
                if (centerIndex == leftIndex) {
                    InsertSpaceFiller(centerIndex++);
                    Insert(centerIndex++, control, expand);
                    AddRightSideSpaceFillerIfNecessary();
                }
                else {
                    Insert(centerIndex++, control, expand);
                }
            }
        }

        // StackLayoutItem only support 1 control at a time, so we need to wrap boundary controls (such as StackLayout, Panel, and expand = true fillers)
        internal static Control PrepareControlToAdd(Control source) {
            // Panels pass through as they are; any other control is wrapped in a ToolBarItemPanel,
            // which RetrieveUnderlyingControl later unwraps.
            return source is Panel
                ? source
                : new ToolBarItemPanel {
                    Content = source,
                    Style = "ToolBarControlContainerStyle"
                };
        }

        /// <summary>
        /// A private marker type, so RetrieveUnderlyingControl unwraps only panels made here and
        /// never a Panel that the caller passed in.
        /// </summary>
        private class ToolBarItemPanel : Panel;

        private void Add(Control control, bool expand = false) {
            toolBar.Items.Add(new StackLayoutItem(PrepareControlToAdd(control), expand));
        }

        /// <summary>
        /// An empty expanding Panel takes up the free width and pushes the items after it along.
        /// </summary>
        private void AddSpaceFiller() {
            toolBar.Items.Add(new StackLayoutItem(new Panel(), true));
        }

        private void Insert(int index, Control control, bool expand = false) {
            toolBar.Items.Insert(index, new StackLayoutItem(PrepareControlToAdd(control), expand));
        }

        private void InsertSpaceFiller(int index) {
            toolBar.Items.Insert(index, new StackLayoutItem(new Panel(), true));
        }

        private bool NeedsSeparator(ToolBarItemAlignment alignment) {
            // Picks the zone's insertion point: the left counter, the end of the bar for right
            // items, or the center counter otherwise.
            int index = alignment switch {
                ToolBarItemAlignment.Left => leftIndex,
                ToolBarItemAlignment.Right => toolBar.Items.Count,
                _ => centerIndex
            };

            // False on an empty bar or when the insertion point is the first slot; otherwise true
            // unless the item just before it is a Separator.
            return toolBar.Items.Any() && index > 0 && toolBar.Items.ElementAt(index - 1).Control is not Separator;
        }

        public void Clear() {
            // The underlying controls are collected before the items are cleared, because after
            // that the layout no longer holds them.
            List<Control> controls = toolBar.Items
                .Select(item => RetrieveUnderlyingControl(item?.Control))
                .WhereNotNull()
                .ToList();

            toolBar.Items.Clear();
            // Dropping the groups means a later AddRadioButton with an old groupName starts a new
            // list.
            radioButtonGroups.Clear();

            // ToolBarItemPanel are never added to the control tree, so Dispose doesn't cascade to them.
            controls.ForEach(control => control.Dispose());

            // Resetting the counters and the filler flag makes the next add start from an empty
            // layout; stale counters would point Insert past the end of the now empty list.
            leftIndex = 0;
            centerIndex = 0;
            hasRightSideSpaceFiller = false;
        }

        /// <summary>
        /// Any control that is not a wrapper, including null, is returned unchanged.
        /// </summary>
        internal static Control RetrieveUnderlyingControl(Control source) {
            return source is ToolBarItemPanel toolBarItemPanel
                ? toolBarItemPanel.Content
                : source;
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Clear disposes the item controls before the layout itself is disposed.
                Clear();
                toolBar.Dispose();
            }

            base.Dispose(disposing);
        }
    }
    
    /// <summary>
    /// Event args for events related to ToolBar items. Contains a reference to the 
    /// clicked or selected viewmodel. 
    /// </summary>
    public class ToolBarEventArgs : EventArgs {
        /// <summary>
        /// The ToolBar item viewmodel corresponding to this ToolBar event.
        /// </summary>
        public ToolBarItemViewModel ViewModel { get; }

        public ToolBarEventArgs(ToolBarItemViewModel viewModel) {
            ViewModel = viewModel;
        }
    }
}
