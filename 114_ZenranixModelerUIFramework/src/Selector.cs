/*
 * A panel that shows the current selection of type T in a read-only text box. Its Select button
 * calls the supplied function with the current selection and stores the result when that result
 * has a value. An optional Show button passes the selection to the show action. The layout is
 * rebuilt as a StackLayout only when the Show button must appear or disappear, which needs both a
 * show action and a non-null selection. Assigning Selection through its private setter raises
 * SelectionChanged, while SetSelectionWithoutEvents updates the text and layout without raising
 * it.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    internal class Selector<T> : Panel, ISelector where T : class
    {
        /// <summary>
        /// Backing field. OnSelectButtonClick passes it to selectElementFunc as the starting
        /// selection.
        /// </summary>
        private T selection;
        private Func<T, SelectorResult<T>> selectElementFunc;
        private Action<T> showElementAction;

        /// <summary>
        /// Can be used to format the text of the selection shown in the textbox.
        /// If omitted, ToString is used.
        /// </summary>
        private readonly Func<T, string> customFormatFunc;
        private readonly TextBox selectionTextBox;
        /// <summary>
        /// Wrapper around the same text box, used instead of the bare text box on platforms other
        /// than Windows (see CreateItems).
        /// </summary>
        private readonly Panel selectionTextBoxPanelForMac;
        private readonly Button showButton;

        public event EventHandler<EventArgs> SelectionChanged;

        public Selector(
            string name,
            Func<T, SelectorResult<T>> selectElementFunc,
            Action<T> showElementAction,
            Func<T, string> customFormatFunc = null)
        {
            selectionTextBox = new TextBox
            {
                Style = "SelectorTextBoxStyle",
                ReadOnly = true,
                Selection = new Range<int>(0, -1),
                ID = name
            };

            selectionTextBoxPanelForMac = new Panel
            {
                Style = "SelectorTextBoxPanelStyle",
                Content = selectionTextBox,
                ID = name
            };

            SelectButton = new Button
            {
                Text = "Select…".I18n(),
                Command = new Command(OnSelectButtonClick)
            };

            showButton = new Button
            {
                Text = "Show".I18n(),
                Command = new Command(OnShowButtonClick),
            };

            this.customFormatFunc = customFormatFunc;
            // Runs the private setter while Content is still empty, so the first layout is built
            // and the text becomes "(none)". showElementAction is still null at this point, so no
            // Show button appears until SetShowElement rebuilds the layout.
            Selection = null;
            SetSelectElement(selectElementFunc);
            SetShowElement(showElementAction);
        }

        public T Selection
        {
            get => selection;
            private set
            {
                SetSelectionWithoutEvents(value);
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True when the last item of the StackLayout being the show button disagrees with
        /// AddShowButton. It is also true when Content is not yet a non-empty StackLayout. For
        /// example, with a show action set, a selection changing from null to an object leaves
        /// SelectButton last while AddShowButton becomes true, so the layout is rebuilt.
        /// </summary>
        private bool IsUpdateLayoutRequired
        {
            get
            {
                if (Content is StackLayout sl && sl.Items.Any())
                {
                    bool showButtonShown = sl.Items.Last().Control == showButton;
                    bool continueButtonShown = AddShowButton;
                    return continueButtonShown != showButtonShown;
                }

                return true;
            }
        }

        private bool AddShowButton => showElementAction != null && Selection != null;

        public Button SelectButton { get; }

        public bool ReadOnly
        {
            // Derived from SelectButton only; the Show button is never disabled here.
            get => !SelectButton.Enabled;
            set
            {
                selectionTextBox.Enabled = !value;
                SelectButton.Enabled = !value;

                selectionTextBox.TextColor = !value
                    ? ColorScheme.Text.Default
                    : ColorScheme.Controls.Common.TextDisabled;
            }
        }

        public void SetSelectElement(Func<T, SelectorResult<T>> _selectElementFunc)
        {
            // Rejected when null because OnSelectButtonClick calls the function without checking
            // it.
            Validate.ArgumentNotNull(_selectElementFunc, nameof(_selectElementFunc));
            selectElementFunc = _selectElementFunc;
        }

        public void SetShowElement(Action<T> _showElementAction)
        {
            // A null action is allowed and removes the Show button on the next layout check.
            showElementAction = _showElementAction;
            UpdateLayoutIfRequired();
        }

        public void SetSelectionWithoutEvents(T value)
        {
            selection = value;
            // The layout is checked before the text so that the Show button follows the new
            // selection.
            UpdateLayoutIfRequired();

            LocalizableString text = "(none)".I18n();
            if (value != null)
            {
                text = customFormatFunc != null
                    ? customFormatFunc(value)
                    : value.ToString();
            }

            // Both sides are compared as LocalizableString, so the text box is only written when
            // the text actually differs.
            if ((LocalizableString) selectionTextBox.Text != text)
            {
                selectionTextBox.Text = text;
            }
        }

        private void UpdateLayoutIfRequired()
        {
            if (IsUpdateLayoutRequired)
            {
                Content = new StackLayout(CreateItems().ToArray())
                {
                    Style = "SelectorStyle"
                };
            }
        }

        private System.Collections.Generic.IEnumerable<StackLayoutItem> CreateItems()
        {
            Control textBox = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? selectionTextBox : selectionTextBoxPanelForMac;

            yield return new StackLayoutItem(textBox, HorizontalAlignment.Stretch, expand: true);
            yield return SelectButton;
            if (AddShowButton)
            {
                yield return showButton;
            }
        }

        private void OnSelectButtonClick(object sender, EventArgs e)
        {
            // When the result has no value, the selection stays as it was and no event is raised.
            SelectorResult<T> result = selectElementFunc(selection);
            if (result.HasValue)
            {
                Selection = result.Value;
            }
        }

        /// <summary>
        /// This handler can only run when the Show button is laid out, which requires
        /// AddShowButton.
        /// </summary>
        private void OnShowButtonClick(object sender, EventArgs e)
        {
            // The show element action has been specified so no null check is needed
            showElementAction(Selection);
        }
    }
}
