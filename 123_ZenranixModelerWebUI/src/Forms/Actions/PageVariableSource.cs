/*
 * Names where a page variable's value comes from; AllPages carries an "All rows" description.
 */
using System.ComponentModel;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public enum PageVariableSource
    {
        Object,
        Selection,
        [Description("All rows")]
        AllPages,
        // Page parameter or snippet entity
        FormParameter
    }
}
