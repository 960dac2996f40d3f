/*
 * Provides a combo-box editor with a button beside it. ComboBoxAndButton lays out any control in
 * an expanding panel, followed by a button at its own size. ComboBoxAndButtonEditController adds a
 * caption and an action for that button on top of the combo behaviour it inherits. After the
 * action runs, the value-changed event is raised so that listeners refresh.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    internal class ComboBoxAndButton : StackLayout
    {
        public Button Button { get; } = new Button();

        public ComboBoxAndButton(Control comboBox)
        {
            Style = ControlSpecStyling.TEXT_BOX_AND_BUTTON_STYLE;

            Items.Add(new StackLayoutItem
            {
                Control = new Panel
                {
                    Style = ControlSpecStyling.TEXT_BOX_AND_BUTTON_TEXT_BOX_STYLE,
                    Content = comboBox
                },
                Expand = true
            });
            // Added without Expand, so the button keeps its natural width and the panel takes the
            // rest.
            Items.Add(Button);
        }
    }

    public sealed class ComboBoxAndButtonEditController<T> : ComboBoxEditController<T>
    {
        private readonly LocalizableString buttonCaption;
        private readonly Action buttonAction;
        private ComboBoxAndButton control;

        public ComboBoxAndButtonEditController(LocalizableString buttonCaption, Action buttonAction) : this(buttonCaption, buttonAction, true)
        {
        }

        public ComboBoxAndButtonEditController(LocalizableString buttonCaption, Action buttonAction, bool showLabel) : base(showLabel)
        {
            this.buttonCaption = buttonCaption;
            this.buttonAction = buttonAction;
        }

        public bool Equals(ComboBoxAndButtonEditController<T> other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality adds the button caption to the base comparison. The action delegate is not
            // compared, so two controllers with the same caption but different actions count as
            // equal.
            return base.Equals(other) && Equals(other.buttonCaption, buttonCaption);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as ComboBoxAndButtonEditController<T>);
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            buttonAction();
            RaisePropertyValueChanged();
        }
    }
}
