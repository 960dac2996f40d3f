/*
 * Keeps a scrollable CheckBoxList and a three-state select/deselect-all check box placed below it
 * in sync in both directions. Toggling the master box writes either every item or null into the
 * list, and every list change recomputes the master box as checked, unchecked or indeterminate.
 * The selectAllInProgress flag marks writes made by the master box. Partial states seen during
 * such a write neither set the box to indeterminate nor raise SelectionChanged, which the master
 * path raises once afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     This is a combination of a checkbox list with a 'Select/deselect all' checkbox above.
///     Selecting the checkbox will select all elements in the checkbox list, deselecting the checkbox will deselect all elements in the checkbox list.
///     Selecting or deselecting elements in the checkbox list manually might change the state of the checkbox to 'Select/deselect all'.
/// </summary>
public class CheckBoxListWithSelectAll<TItem> : Panel
{
    #region Inner controls

    private readonly CheckBoxList checkBoxList;
    private readonly CheckBox selectAllCheckBox;

    #endregion

    #region Feature states

    private IEnumerable<TItem> items;
    /// <summary>
    /// True only while OnSelectAllCheckedChanged is writing SelectedItems.
    /// </summary>
    private bool selectAllInProgress;

    #endregion

    #region Constructors

    public CheckBoxListWithSelectAll()
    {
        checkBoxList = new CheckBoxList {Style = CheckBoxListStyling.CHECK_BOX_LIST_STYLE};

        var listContainer = new Panel
        {
            Style = CheckBoxListStyling.CHECK_BOX_LIST_WITH_SELECT_ALL_LIST_STYLE,
            Content = new Scrollable {Content = checkBoxList}
        };

        // ThreeState lets the box show null for a partial selection; a user click can also land on
        // null, which OnSelectAllCheckedChanged resolves.
        selectAllCheckBox = new CheckBox {Text = "Select / deselect all", ThreeState = true};

        var checkBoxContainer = new Panel {Style = CheckBoxListStyling.CHECK_BOX_LIST_WITH_SELECT_ALL_CHECKBOX_STYLE, Content = selectAllCheckBox};

        var content = new StackLayout();
        // The list takes the remaining space and stretches both ways, while the check box row
        // keeps its own size.
        content.Items.Add(new StackLayoutItem(listContainer, true) {HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch});
        content.Items.Add(new StackLayoutItem
        {
            Control = checkBoxContainer
        });

        checkBoxList.SelectedValuesChanged += OnSelectedValuesChanged;
        selectAllCheckBox.CheckedChanged += OnSelectAllCheckedChanged;
        Style = CheckBoxListStyling.CHECK_BOX_LIST_WITH_SELECT_ALL_STYLE;
        Content = content;
    }

    #endregion

    #region Event management

    public event EventHandler SelectionChanged;

    #endregion

    #region Properties

    public IEnumerable<TItem> Items
    {
        get => items;
        set
        {
            items = value;
            checkBoxList.DataStore = value?.Cast<object>();
            // The master box stays disabled when Items is null or empty.
            selectAllCheckBox.Enabled = items?.Any() ?? false;
        }
    }

    public IIndirectBinding<string> ItemKeyBinding
    {
        set => checkBoxList.ItemKeyBinding = value;
    }

    public IIndirectBinding<string> ItemTextBinding
    {
        set => checkBoxList.ItemTextBinding = value;
    }

    public IEnumerable<TItem> SelectedItems
    {
        get => checkBoxList.SelectedValues.Cast<TItem>();
        // Passing null is how OnSelectAllCheckedChanged deselects everything.
        set => checkBoxList.SelectedValues = value?.Cast<object>();
    }

    public override bool Enabled
    {
        get => base.Enabled;
        set
        {
            base.Enabled = value;
            // Only the text color differs between the two styles, so a disabled list reads as
            // greyed out.
            checkBoxList.Style = value ? CheckBoxListStyling.CHECK_BOX_LIST_ENABLED_STYLE : CheckBoxListStyling.CHECK_BOX_LIST_DISABLED_STYLE;
        }
    }

    #endregion

    #region Event handlers

    private void OnSelectAllCheckedChanged(object sender, EventArgs e)
    {
        // A click that cycles the box to null is turned into a definite action. With 3 items and 0
        // selected, the box becomes checked and all 3 are selected. With 3 of 3 selected, it
        // becomes unchecked and the selection is cleared.
        if (!selectAllCheckBox.Checked.HasValue)
        {
            if ((SelectedItems == null) || !SelectedItems.Any())
            {
                selectAllCheckBox.Checked = true;
            }
            else if (SelectedItems.Count() == Items.Count())
            {
                selectAllCheckBox.Checked = false;
            }
            else
            {
                // With a partial selection, the click leaves the box indeterminate and changes
                // nothing.
                return;
            }
        }

        selectAllInProgress = true;
        SelectedItems = selectAllCheckBox.Checked.Value ? Items : null;
        selectAllInProgress = false;
        SelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnSelectedValuesChanged(object sender, EventArgs e)
    {
        // An empty or full selection sets the master box to a definite state and returns without
        // raising SelectionChanged here. These checks run before the in-progress test, so they
        // also apply while the master box is writing.
        if ((SelectedItems == null) || !SelectedItems.Any())
        {
            selectAllCheckBox.Checked = false;
            return;
        }

        if (SelectedItems.Count() == Items.Count())
        {
            selectAllCheckBox.Checked = true;
            return;
        }

        if (selectAllInProgress)
        {
            return;
        }

        selectAllCheckBox.Checked = null;
        SelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
