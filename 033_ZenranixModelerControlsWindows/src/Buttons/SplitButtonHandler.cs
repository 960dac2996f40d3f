/*
 * Builds a split button on WPF as a horizontal StackLayout holding two Eto buttons. The action
 * button carries Text and Command and stretches to fill the row. The menu button uses the widget's
 * MenuCommand. Both parts are created only in ManuallyInitialize, so Text, Command and Segments
 * must not be used before it runs. SegmentedButtonHandlerAdapter fills the
 * SegmentedButton.IHandler contract with members that do nothing.
 */
using System.Collections.Generic;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using static Zenranix.Modeler.Controls.Buttons.SplitButton;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Gui;
using Orientation = Eto.Forms.Orientation;

namespace Zenranix.Modeler.Controls.Windows.Buttons
{
    [PlatformHandler(typeof(ISplitButtonHandler))]
    public class SplitButtonHandler : SegmentedButtonHandlerAdapter, ISplitButtonHandler
    {
        private Button actionButton;
        private Button menuButton;

        public string Text
        {
            get { return actionButton.Text; }
            set { actionButton.Text = value; }
        }

        public Command Command
        {
            get { return (Command)actionButton.Command; }
            set { actionButton.Command = value; }
        }

        public int VerticalOffset
        {
            // Always zero, so the menu sits directly against the anchor with no vertical shift.
            get { return 0; }
        }

        public Control AnchorControl
        {
            // The whole StackLayout is the anchor, not only the menu part.
            get { return Control; }
        }

        protected override StackLayout CreateControl()
        {
            return new StackLayout();
        }

        private bool isDefault;

        /// <summary>
        /// Kept here and put on the native button of the action part.
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                // The pattern match skips the native update when the action part does not exist
                // yet or is not a WPF Button. The value is still stored in the field.
                if (actionButton?.ControlObject is System.Windows.Controls.Button wpfButton)
                {
                    wpfButton.IsDefault = value;
                }
            }
        }

        /// <summary>
        /// The action part and the menu part, where the menu is placed against.
        /// </summary>
        public IEnumerable<BindableWidget> Segments
        {
            // A new two-element array is built on each read, with the action part first and the
            // menu part second.
            get { return new BindableWidget[] { actionButton, menuButton }; }
        }

        /// <summary>
        /// The parts are built when the widget asks for it (after its MenuCommand exists), not in
        /// Initialize, which runs while the widget is still being constructed.
        /// </summary>
        public void ManuallyInitialize()
        {
            actionButton = new Button();
            menuButton = new Button
            {
                Style = "SplitButtonMenuStyle",
                Image = EtoIcons.ExpandedSplitButton,
                Command = Widget.MenuCommand
            };
            Control.Orientation = Orientation.Horizontal;
            // With expand set, the action button takes all remaining width and the menu button
            // keeps its natural size.
            Control.Items.Add(new StackLayoutItem(actionButton, HorizontalAlignment.Stretch, expand: true));
            Control.Items.Add(menuButton);
        }
    }

    /// <summary>
    /// Item and selection calls are accepted and ignored. The three properties only store what is
    /// assigned to them.
    /// </summary>
    public class SegmentedButtonHandlerAdapter : ThemedControlHandler<StackLayout, Zenranix.Modeler.Controls.Buttons.SplitButton, SegmentedButton.ICallback>, SegmentedButton.IHandler
    {
        public void SelectAll()
        {
        }
        public void ClearSelection()
        {
        }
        public void ClearItems()
        {
        }
        public void InsertItem(int index, SegmentedItem item)
        {
        }
        public void RemoveItem(int index, SegmentedItem item)
        {
        }
        public void SetItem(int index, SegmentedItem item)
        {
        }
        public int SelectedIndex { get; set; }
        public IEnumerable<int> SelectedIndexes { get; set; }
        public SegmentedSelectionMode SelectionMode { get; set; }

    }
}
