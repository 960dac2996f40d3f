/*
 * Places a form's buttons in table columns and gives them tab indices that fall in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Windows
{
    [Service]
    public class FormButtonsProvider : FormButtonsProviderBase
    {
        protected override void SetTabIndices(IList<ButtonSpec> buttonSpecs)
        {
            // Counts down from int.MaxValue: the first button gets int.MaxValue, the second
            // int.MaxValue - 1.
            int tabIndex = int.MaxValue;
            buttonSpecs.ForEach<ButtonSpec>((Action<ButtonSpec>) (spec => spec.TabIndex = tabIndex--));
        }

        protected override void AddButtons(TableSpec tableSpec, IList<ButtonSpec> buttonSpecs)
        {
            bool isFirst = true;
            ButtonSpec lastSpec = buttonSpecs.LastOrDefault<ButtonSpec>();
            foreach (ButtonSpec spec in (IEnumerable<ButtonSpec>) buttonSpecs)
            {
                // Help buttons before the first other button stay left of the single
                // auto-expanding column, which pushes the rest right.
                if (isFirst && !(spec is HelpButton))
                {
                    tableSpec.AddColumn(ColumnWidth.AutoExpand);
                    isFirst = false;
                }
                tableSpec.AddColumn(ColumnWidth.SizeToContent).Elements.Add((FormElement) spec);
                // Adds a 6-unit gap between buttons, none after the last.
                if ((object) lastSpec != (object) spec)
                    tableSpec.AddColumn(ColumnWidth.Absolute(6));
            }
        }
    }
}
