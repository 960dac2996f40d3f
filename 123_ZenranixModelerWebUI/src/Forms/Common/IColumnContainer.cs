/*
 * Declares a forms element that holds columns, reports whether they have captions, and has one
 * settable width unit.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Common {

    public enum UnitEnum {
        /// <summary>
        /// The Description labels Weight as Percentage, while the member name stays Weight.
        /// </summary>
        [System.ComponentModel.Description("Percentage")]
        Weight,
        Pixels,
    }

    public interface IColumnContainer : IFormsElement {
        bool ColumnsHaveCaptions { get; }

        IEnumerable<IColumn> Columns { get; }

        UnitEnum WidthUnit { get; set; }
    }
}
