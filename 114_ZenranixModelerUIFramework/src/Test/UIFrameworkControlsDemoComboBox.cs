/*
 * Fills a tab with combo box examples: drop-down and typeable string lists, an empty list, enum
 * values, class instances shown by caption, item lists that depend on the current value, and a
 * combo whose typing mode a check box switches. Each editable combo reads and writes a private
 * property of this object through Get/Set lambdas, so chosen values outlive a single
 * CollectControls call. Item lists, labels and captions that depend on these values are computed
 * while CollectControls runs.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoComboBox : IComponentTest
    {
        private string ComboBoxStringValue { get; set; }
        private string ComboBoxEmptyValue { get; set; }
        private DemoEnum ComboBoxEnumValue { get; set; }
        private DemoClass ComboBoxClass { get; set; }
        /// <summary>
        /// Both values start as "1. Many values", which contains "Many", so the first build offers
        /// the four-item list.
        /// </summary>
        private string ComboBoxChangeItemValue1 { get; set; } = "1. Many values";
        private string ComboBoxChangeItemValue2 { get; set; } = "1. Many values";
        private bool ComboBoxAllowTyping { get; set; } 
        private string ComboBoxOptionalTypingValue { get; set; }
        private string ComboBoxConditionalVisibilityValue { get; set; } = "No";

        public void CollectControls(IGroup grp)
        {
            var stringValues = ListUtil.New("The quick fox jumps over the lazy dog.", "No", "Maybe");
            // The two read-only combos capture this local. Each CollectControls call creates it
            // again as "You have no choice".
            var readonlyValue = "You have no choice";

            {
                var group = grp.AddGroupBox(Localizations.NotI18n("DropDown mode (does not allow typing) with string values"));
                // This combo and the typeable one in the next group both bind ComboBoxStringValue,
                // so a value chosen in one is the value the other reads.
                group.AddComboBoxString(Localizations.NotI18n("String values"), stringValues, false)
                    .Get(() => ComboBoxStringValue).Set(v => ComboBoxStringValue = v);
                group.AddComboBoxString(Localizations.NotI18n("Read only"), ListUtil.New(readonlyValue, "No"), false)
                    .Get(() => readonlyValue).Set(v => readonlyValue = v).Editable(false);
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("ComboBox mode (allows typing) with string values"));
                group.AddComboBoxString(Localizations.NotI18n("String values"), stringValues, true)
                    .Get(() => ComboBoxStringValue).Set(v => ComboBoxStringValue = v);
                group.AddComboBoxString(Localizations.NotI18n("Read only"), ListUtil.New(readonlyValue, "No"), true)
                    .Get(() => readonlyValue).Set(v => readonlyValue = v).Editable(false);
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("ComboBox without values"));
                // The item list is empty. The bound ComboBoxEmptyValue starts as null.
                group.AddComboBoxString(Localizations.NotI18n("No values"), Enumerable.Empty<string>(), true)
                    .Get(() => ComboBoxEmptyValue).Set(v => ComboBoxEmptyValue = v);
            }
            {
                // The enum combo binds ComboBoxEnumValue, which starts at DemoEnum's default
                // value.
                grp.AddGroupBox(Localizations.NotI18n("DropDown with enum values")).AddComboBoxEnum<DemoEnum>(Localizations.NotI18n("Enum values"))
                    .Get(() => ComboBoxEnumValue).Set(v => ComboBoxEnumValue = v);
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("DropDown with class instances as values"));
                var objects = ListUtil.New(new DemoClass(1), new DemoClass(2), new DemoClass(4));
                // The lambda turns each DemoClass instance into its Caption for display. The bound
                // value is the instance itself, and ComboBoxClass starts as null.
                group.AddComboBox(Localizations.NotI18n("Instance values"), objects, demoClass => Localizations.NotI18n(demoClass.Caption))
                    .Get(() => ComboBoxClass).Set(v => ComboBoxClass = v);
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("With dynamic item collection"));
                var itemsMany = ListUtil.New("1. Many values", "2. Many values", "3. Many values", "Less values");
                var itemsLess = ListUtil.New("1. Many values", "Less values");
#pragma warning disable CS0618
                var firstTable = group.AddTable();
                // The item list is picked from the value read at build time. "2. Many values"
                // selects itemsMany. "Less values" selects itemsLess, so the next build offers
                // only "1. Many values" and "Less values".
                firstTable.AddColumn(ColumnWidth.AutoExpand)
                    .AddComboBoxString(Localizations.NotI18n("Don't allow typing"), ComboBoxChangeItemValue1.Contains("Many") ? itemsMany : itemsLess, false)
                    .Get(() => ComboBoxChangeItemValue1).Set(v => ComboBoxChangeItemValue1 = v);
                // The label's text is the value as read during this build, so it changes only when
                // the controls are collected again.
                firstTable.AddColumn(ColumnWidth.Absolute(100))
                    .AddLabel(Localizations.NotI18n(ComboBoxChangeItemValue1));
                var secondTable = group.AddTable();
                secondTable.AddColumn(ColumnWidth.AutoExpand)
                    .AddComboBoxString(Localizations.NotI18n("Allow typing"), ComboBoxChangeItemValue2.Contains("Many") ? itemsMany : itemsLess, true)
                    .Get(() => ComboBoxChangeItemValue2).Set(v => ComboBoxChangeItemValue2 = v);
                var label = secondTable.AddColumn(ColumnWidth.Absolute(100));
                // When the value is null or empty, the fixed-width column is added without a
                // label.
                if (!string.IsNullOrEmpty(ComboBoxChangeItemValue2))
                {
                    label.AddLabel(Localizations.NotI18n(ComboBoxChangeItemValue2));
                }
#pragma warning restore CS0618
            }
            {
                var group = grp.AddGroupBox(Localizations.NotI18n("With restricted width and optional allow typing"));
                // Both the caption and the typing flag are read from ComboBoxAllowTyping during
                // this build. The check box below changes the flag, and the change shows in this
                // combo the next time the controls are collected.
                group.AddComboBoxString(Localizations.NotI18n(ComboBoxAllowTyping ? "Allow typing" : "Don't allow typing"), stringValues, ComboBoxAllowTyping)
                    .Get(() => ComboBoxOptionalTypingValue).Set(v => ComboBoxOptionalTypingValue = v)
                    .Width(200);
                group.AddCheckBox(Localizations.NotI18n("Allow typing")).Get(() => ComboBoxAllowTyping).Set(v => ComboBoxAllowTyping = v);
            }
        }
    }
}
