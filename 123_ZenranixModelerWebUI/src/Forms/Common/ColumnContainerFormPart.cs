/*
 * Holds a pending width unit and a semicolon-separated widths text for a column container's
 * properties form, both copied from the container when the part is built. The form's controls read
 * and write these fields, and the text box shows the error CheckWidths returns. OnOKPressed runs
 * the same check, then writes the unit (when its control is shown) and each parsed width to the
 * column at the same position.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    /// <summary>
    /// The column width controls of a column container's properties form (grids, reports): the
    /// width unit, where the container offers one, and the widths of the columns ("25;25;50").
    /// The choices are kept here and written to the container when OK is pressed.
    /// </summary>
    public class ColumnContainerFormPart
    {
        private const char Separator = ';';

        private readonly IColumnContainer container;
        private readonly bool showWidthUnit;
        /// <summary>
        /// Pending choices, edited by the controls and written to the container only by
        /// OnOKPressed.
        /// </summary>
        private UnitEnum widthUnit;
        private string widths;

        public ColumnContainerFormPart(IColumnContainer container, bool showWidthUnit)
        {
            this.container = container;
            this.showWidthUnit = showWidthUnit;
            widthUnit = container.WidthUnit;
            // Columns keep their order, so the nth entry belongs to the nth column; widths 25, 25
            // and 50 give "25;25;50".
            widths = string.Join(Separator.ToString(), container.Columns.Select(c => c.Width));
        }

        public void CollectControls(IGroup group)
        {
            if (showWidthUnit)
            {
                group.AddRadioButtonsEnum<UnitEnum>("Width unit")
                    .Get(() => widthUnit)
                    .Set(v => widthUnit = v);
            }

            group.AddTextBox("Column widths")
                .Get(() => widths)
                .Set(v => widths = v)
                .Validate(() =>
                {
                    var error = CheckWidths();
                    return error == null ? null : new Validation(ValidationType.Error, error);
                });
        }

        /// <summary>
        /// Writes the width unit and the column widths; refused (false) while the widths are not
        /// valid.
        /// </summary>
        public bool OnOKPressed()
        {
            // Checked first so that ParseWidths below cannot return null and has one entry per
            // column; nothing is written when the check fails.
            if (CheckWidths() != null)
                return false;
            if (showWidthUnit)
                container.WidthUnit = widthUnit;
            var columns = container.Columns.ToList();
            var parsed = ParseWidths();
            for (int i = 0; i < columns.Count; i++)
                columns[i].Width = parsed[i];
            return true;
        }

        private List<int> ParseWidths()
        {
            var result = new List<int>();
            // A null text splits into one empty part, which fails to parse, as does an empty entry
            // in "25;;75"; spaces around an entry are trimmed.
            foreach (var part in (widths ?? "").Split(Separator))
            {
                if (!int.TryParse(part.Trim(), out var width) || width <= 0)
                    return null;
                result.Add(width);
            }
            return result;
        }

        private string CheckWidths()
        {
            int count = container.Columns.Count();
            var parsed = ParseWidths();
            if (parsed == null)
                return "The column widths must be positive whole numbers separated by '" + Separator + "'.";
            if (parsed.Count != count)
                return "There must be a width for each of the " + count + " columns.";
            // The unit chosen in the form counts when it is shown, else the container's; in
            // weights "30;30;30" sums to 90 and is refused, while "30;30;40" passes.
            if ((showWidthUnit ? widthUnit : container.WidthUnit) == UnitEnum.Weight && parsed.Sum() != ColumnContainerUtil.TotalWeight)
                return "The column widths in percentages must add up to " + ColumnContainerUtil.TotalWeight + ".";
            return null;
        }
    }
}
