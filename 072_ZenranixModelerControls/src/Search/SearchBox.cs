/*
 * Wraps an inner text box so that its text, placeholder, focus and styles are exposed on the
 * panel. Text flows one way: from the inner box into the view model and out through TextChanged.
 * The placeholder flows the other way: from the view model into the panel and the inner box.
 * TextBinding and PlaceholderTextBinding expose both properties to Eto data binding through the
 * panel's own events.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Search
{
    /// <summary>
    /// A borderless text box between a search icon and a clear button, laid out as SearchStyling expects:
    /// the box holds a horizontal stack layout with the icon panel, the text box and the clear-button panel.
    /// Typed text reaches the <see cref="ViewModel"/> (which throttles its notifications) and <see cref="TextChanged"/>.
    /// </summary>
    public class SearchBox : Panel
    {
        private readonly TextBox textBox;
        private readonly Panel searchIconPanel;
        private readonly Panel clearButtonPanel;
        private string placeholderText;

        public SearchBox() : this(ThrottlingTimeout.Default)
        {
        }

        public SearchBox(ThrottlingTimeout throttlingTimeout)
        {
            // The view model is created first, because the text handler below writes to it on
            // every keystroke.
            ViewModel = new SearchBoxViewModel(throttlingTimeout);
            Style = SearchStyling.SEARCH_BOX_STYLE;

            textBox = new TextBox { Style = SearchStyling.SEARCH_BOX_TEXT_BOX_STYLE };
            // Every change, whether typed or set through Text, updates the view model before
            // outside listeners hear of it. Listeners receive the inner box's event args.
            textBox.TextChanged += (sender, args) =>
            {
                ViewModel.Text = textBox.Text;
                TextChanged?.Invoke(this, args);
            };

            searchIconPanel = new Panel
            {
                Style = SearchStyling.SEARCH_BOX_SEARCH_ICON_STYLE,
                Content = new ImageView { Style = SearchStyling.SEARCH_BOX_ICON_STYLE, Image = EtoIcons.Search }
            };
            clearButtonPanel = new Panel
            {
                Style = SearchStyling.SEARCH_BOX_CLEAR_BUTTON_PANEL_STYLE,
                Content = new CustomStateButton((sender, args) => Text = string.Empty) { Style = SearchStyling.SEARCH_BOX_CLEAR_BUTTON_STYLE }
            };

            var layout = new StackLayout { Style = SearchStyling.SEARCH_BOX_LAYOUT_STYLE };
            layout.Items.Add(new StackLayoutItem(searchIconPanel));
            // Only the text box expands, so the icon and the clear button keep their natural
            // widths at both ends.
            layout.Items.Add(new StackLayoutItem(textBox, expand: true));
            layout.Items.Add(new StackLayoutItem(clearButtonPanel));
            Content = layout;

            // Only the placeholder is mirrored from the view model. Its other property changes are
            // ignored here.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(SearchBoxViewModel.PlaceholderText))
                    PlaceholderText = ViewModel.PlaceholderText;
            };
        }

        public SearchBoxViewModel ViewModel { get; }

        public event EventHandler<EventArgs> TextChanged;

        public event EventHandler<EventArgs> PlaceholderTextChanged;

        public string Text
        {
            get => textBox.Text;
            // Null is stored as an empty string, so the getter never returns null after a set.
            set => textBox.Text = value ?? string.Empty;
        }

        public string PlaceholderText
        {
            get => placeholderText;
            set
            {
                // The equality check stops repeated assignments from raising
                // PlaceholderTextChanged, which keeps two-way bindings from echoing values back
                // and forth.
                if (placeholderText == value)
                    return;
                placeholderText = value;
                textBox.PlaceholderText = value;
                PlaceholderTextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The size variant; SearchStyling sets the height and the paddings of the icon and button from it.
        /// </summary>
        public new SearchBoxSize Size { get; set; } = SearchBoxSize.Default;

        public Color BorderColor { get; set; }

        public string SearchBoxStyle
        {
            get => textBox.Style;
            set => textBox.Style = value;
        }

        public string SearchImageStyle
        {
            // Reads and writes the style of the ImageView inside the icon panel, not the panel's
            // own style.
            get => searchIconPanel.Content.Style;
            set => searchIconPanel.Content.Style = value;
        }

        public string CloseImageStyle
        {
            get => clearButtonPanel.Content.Style;
            set => clearButtonPanel.Content.Style = value;
        }

        /// <summary>
        /// Focus is reported from, and given to, the inner text box, because the panel itself takes
        /// no input.
        /// </summary>
        public override bool HasFocus => textBox.HasFocus;

        public override void Focus() => textBox.Focus();

        /// <summary>
        /// Each access creates a new binding object, so keep the instance if you need to unbind
        /// later.
        /// </summary>
        public BindableBinding<SearchBox, string> TextBinding => new BindableBinding<SearchBox, string>(
            this,
            searchBox => searchBox.Text,
            (searchBox, value) => searchBox.Text = value,
            (searchBox, handler) => searchBox.TextChanged += handler,
            (searchBox, handler) => searchBox.TextChanged -= handler);

        public BindableBinding<SearchBox, string> PlaceholderTextBinding => new BindableBinding<SearchBox, string>(
            this,
            searchBox => searchBox.PlaceholderText,
            (searchBox, value) => searchBox.PlaceholderText = value,
            (searchBox, handler) => searchBox.PlaceholderTextChanged += handler,
            (searchBox, handler) => searchBox.PlaceholderTextChanged -= handler);
    }
}
