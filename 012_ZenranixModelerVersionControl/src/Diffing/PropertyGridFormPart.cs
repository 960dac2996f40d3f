/*
 * Builds one collapsible section of a side-by-side property diff for a selected tree node, where
 * each property becomes a horizontal row of three cells: name, original value and new value. The
 * constructor asks CreateObjectPropertyList for the rows and uses the change flag it reports to
 * decide whether the section is shown. CreateObjectPropertyList handles unchanged properties of
 * added or deleted objects itself and passes every other descriptor to AddPropertyValues.
 * AddPropertyValues picks a helper by descriptor type, and each helper ends in AddItem and
 * AddPropertyGridItem, which fill the cells and tint them by the kind of change.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class PropertyGridFormPart : Panel
    {
        /// <summary>
        /// Cell tints for each kind of change; unchanged cells stay transparent so the panel's own
        /// background shows through.
        /// </summary>
        private static readonly Color deletedItemBackgroundColor = Color.FromArgb(250, 229, 232, 255);
        private static readonly Color addedItemBackgroundColor = Color.FromArgb(233, 253, 238, 255);
        private static readonly Color changedItemBackgroundColor = Color.FromArgb(250, 240, 216, 255);
        private static readonly Color unchangedItemBackgroundColor = Colors.Transparent;

        public PropertyGridFormPart(string category, IEnumerable<IPropertyDescriptor> diffingProperties, INode<IObjectDescriptor> selectedNode, bool showOnlyChangedProperties)
        {
            // The list is built before Visible is set because the out flag feeds it; with
            // filtering off the section is always visible, with filtering on it is hidden when no
            // row reported a change, e.g. an unchanged object whose properties are all unchanged.
            Content = new Expander
            {
                Header = new Label {Text = category},
                Content = CreateObjectPropertyList(diffingProperties, selectedNode, showOnlyChangedProperties, out var anyChanges),
                Expanded = true,
                Visible = !showOnlyChangedProperties || anyChanges
            };
        }

        private static StackLayout CreateObjectPropertyList(IEnumerable<IPropertyDescriptor> diffingProperties, INode<IObjectDescriptor> selectedNode, bool showOnlyChangedProperties, out bool anyChanges)
        {
            // Starts false and is only ever raised, so one changed row is enough to keep the
            // section visible.
            anyChanges = false;

            var propertyGrid = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };

            foreach (var item in diffingProperties)
            {
                var propertyGridItem = new StackLayout
                {
                    Orientation = Orientation.Horizontal
                };

                // Matching on the object kind first makes unchanged properties of added or deleted
                // objects show as changes; all other combinations fall through to
                // AddPropertyValues.
                switch (selectedNode.Object)
                {
                    // For a deleted or added object, unchanged properties are drawn as the name,
                    // the value on its own side and an empty cell; each is a change, so such a
                    // group stays shown when filtering.
                    case DeletedObjectDescriptor _ when item is UnchangedPropertyDescriptor unchangedItem:
                        AddPropertyGridItem(propertyGridItem, unchangedItem.Name, Colors.Transparent);
                        AddPropertyGridItem(propertyGridItem, unchangedItem.Value, deletedItemBackgroundColor);
                        AddPropertyGridItem(propertyGridItem, string.Empty, Colors.Transparent);
                        anyChanges = true;
                        break;

                    case AddedObjectDescriptor _ when item is UnchangedPropertyDescriptor unchangedItem:
                        AddPropertyGridItem(propertyGridItem, unchangedItem.Name, Colors.Transparent);
                        AddPropertyGridItem(propertyGridItem, string.Empty, Colors.Transparent);
                        AddPropertyGridItem(propertyGridItem, unchangedItem.Value, addedItemBackgroundColor);
                        anyChanges = true;
                        break;

                    // Rows for changed, added or deleted properties report true.
                    default:
                        // Example: a ChangedPropertyDescriptor draws three tinted cells and
                        // returns true, whereas a filtered-out unchanged property returns false
                        // and draws nothing.
                        if (AddPropertyValues(propertyGridItem, item, showOnlyChangedProperties))
                            anyChanges = true;
                        break;
                }

                // Each row is appended even when it has no cells, so a property hidden by the
                // filter still leaves an empty row layout in the grid.
                propertyGrid.Items.Add(propertyGridItem);
            }

            return propertyGrid;
        }

        /// <summary>
        /// Returns whether the property counts as a change rather than whether anything was drawn;
        /// an unchanged property returns false even when shown, and a descriptor of any other type
        /// adds no cells and returns false.
        /// </summary>
        private static bool AddPropertyValues(StackLayout row, IPropertyDescriptor diffingPropertyValue, bool showOnlyChangedProperties)
        {
            switch (diffingPropertyValue)
            {
                case UnchangedPropertyDescriptor unchangedProperty:
                    if (!showOnlyChangedProperties)
                        AddUnchangedProperty(row, unchangedProperty);
                    return false;
                case ChangedPropertyDescriptor changedProperty:
                    AddChangedProperty(row, changedProperty);
                    return true;
                case AddedPropertyDescriptor addedProperty:
                    AddAddedProperty(row, addedProperty);
                    return true;
                case DeletedPropertyDescriptor deletedProperty:
                    AddDeletedProperty(row, deletedProperty);
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Each cell is a padded, styled panel holding a label, added with expand set so the cells
        /// of a row share its width; blank values get no tooltip.
        /// </summary>
        private static void AddPropertyGridItem(StackLayout row, string value, Color backgroundColor)
        {
            var stackLayoutItem = new StackLayoutItem(new Panel
            {
                BackgroundColor = backgroundColor,
                Padding = new Padding(5, 2, 2, 2),
                Style = "PropertyGridItemStyle",
                Content = new Label
                {
                    Text = value,
                    Style = "PropertyGridValueStyle",
                    ToolTip = !string.IsNullOrEmpty(value) ? value : null
                }
            }, true);

            row.Items.Add(stackLayoutItem);
        }

        private static void AddUnchangedProperty(StackLayout row, UnchangedPropertyDescriptor property)
        {
            // The same value appears in both value columns with no tint, so it reads as identical
            // on both sides.
            AddItem(row, property.Name, originalValue: property.Value, newValue: property.Value);
        }

        private static void AddChangedProperty(StackLayout row, ChangedPropertyDescriptor changedProperty)
        {
            // All three cells, including the name, get the changed tint.
            AddItem(
                row,
                changedProperty.Name,
                changedItemBackgroundColor,
                changedProperty.OriginalValue,
                changedItemBackgroundColor,
                changedProperty.NewValue,
                changedItemBackgroundColor);
        }

        private static void AddAddedProperty(StackLayout row, AddedPropertyDescriptor addedProperty)
        {
            // The original-value cell falls back to an empty, transparent cell, leaving only the
            // new value tinted.
            AddItem(
                row,
                addedProperty.Name,
                newValue: addedProperty.NewValue,
                newValueBackgroundColor: addedItemBackgroundColor);
        }

        private static void AddDeletedProperty(StackLayout row, DeletedPropertyDescriptor deletedProperty)
        {
            // Mirrors the added case: the new-value cell stays empty and only the original value
            // is tinted.
            AddItem(
                row,
                deletedProperty.Name,
                originalValue: deletedProperty.OriginalValue,
                originalValueBackgroundColor: deletedItemBackgroundColor);
        }

        /// <summary>
        /// Always appends exactly three cells in the order name, original, new, matching the column
        /// order used for added and deleted objects; any color left null becomes transparent.
        /// </summary>
        private static void AddItem(
            StackLayout row,
            string propertyName,
            Color? propertyNameColor = null,
            string originalValue = "",
            Color? originalValueBackgroundColor = null,
            string newValue = "",
            Color? newValueBackgroundColor = null)
        {
            AddPropertyGridItem(row, propertyName, propertyNameColor ?? unchangedItemBackgroundColor);
            AddPropertyGridItem(row, originalValue, originalValueBackgroundColor ?? unchangedItemBackgroundColor);
            AddPropertyGridItem(row, newValue, newValueBackgroundColor ?? unchangedItemBackgroundColor);
        }
    }
}
